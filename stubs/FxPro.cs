// Stand-in for the FxPro depth-of-field effect, a renderer part that is not rebuilt.
using UnityEngine;

public class FxPro : MonoBehaviour {
}
