// Stand-in for the Fabric Crashlytics crash reporter, a service that is not rebuilt: it prints
// and keeps the reports it would send.
using System;
using System.Collections.Generic;

namespace Fabric.Crashlytics {

	public static class Crashlytics {
		public static List<string> reports = new List<string> ();

		public static void ThrowNonFatal () {
			Send ("non-fatal");
		}

		/// <summary>
		/// Sends a fatal report, then crashes: the call never returns.
		/// </summary>
		public static void Crash () {
			Send ("fatal");
			throw new Exception ("Crashlytics.Crash");
		}

		static void Send (string report) {
			Console.WriteLine ("Crashlytics report sent: " + report);
			reports.Add (report);
		}
	}
}
