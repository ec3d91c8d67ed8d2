using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Culls and repositions like destroyBuildings, and adds a fade-in for objects that start far along
/// negative x. Objects starting at x of -295 or more switch straight to the Mobile/Diffuse shader
/// fully opaque. Others start with alpha 0 and fade in through lerpAlpha before taking that shader.
/// </summary>
public class destroyBuildingsAlpha : MonoBehaviour {

	public static destroyBuildingsAlpha Instance;

	public Shader shader_mobile;
	float alpha, t, duration = 1f;
	Renderer renderBuilding;
	Color color;
	float behindPlayer;
	Vector3 startPos;
	Transform transformCache;

	bool isAlphaBuildingOnStart;

	void Awake () {
		Instance = this;
		transformCache = this.transform;
	}

	public void ResetPos_FloatingPrecision () {
		transformCache.position = startPos + new Vector3(-startPos.x + behindPlayer, 0, 0);
	}

	// Use this for initialization
	void Start () {
		if (SceneManager.GetActiveScene ().name == "A_MainMap") {
			Destroy (this);
		} else {
			startPos = transformCache.position;

			// For example, a start x of -300 fades in, while -200 is opaque at once.
			if (startPos.x >= -295) {
				shader_mobile = Shader.Find ("Mobile/Diffuse");
				alpha = 1;
				renderBuilding = GetComponent<Renderer> (); 
				renderBuilding.material.shader = shader_mobile;
				isAlphaBuildingOnStart = true;

			} else {

				alpha = 0;
				color = GetComponent<Renderer> ().material.color;
				renderBuilding = GetComponent<Renderer> ();
				// The transparent colour is only stored here; lerpAlpha first applies it on the
				// next Update.
				color.a = alpha;
				shader_mobile = Shader.Find ("Mobile/Diffuse");

			}
		}
	}

	void Update () {
		lerpAlpha ();

		behindPlayer = transformCache.position.x - VehicleControl.Instance.playerPosXstatic;

		if (VehicleControl.Instance.crash == false) {
			if (behindPlayer > 15 || behindPlayer < -360) {
				Destroy (this.gameObject);
			}
		}
	}

	void lerpAlpha () {
		if (isAlphaBuildingOnStart == false) {
			t += 1f * Time.deltaTime;
			if (alpha != 1) {
				// Mathf.Lerp clamps t, so alpha reaches exactly 1 after one second, and from then
				// on every frame takes the shader branch instead.
				alpha = Mathf.Lerp (0, 1, t);
				color.a = alpha;
				renderBuilding.material.SetColor ("_Color", color);
			} else {
				renderBuilding.material.shader = shader_mobile;
			}
		}
	}
}
