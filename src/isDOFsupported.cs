/*
 * Logs the device's graphics shader level and whether multithreaded rendering is on when the
 * component awakes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class isDOFsupported : MonoBehaviour
{
    public Shader shaderTest;
    public Shader shaderTest2;
    public Shader shaderTest3;

    public FxPro _FxPro;

    void Awake () {
        

        Debug.Log("SystemInfo.graphicsShaderLevel  " + SystemInfo.graphicsShaderLevel);
        Debug.Log("SystemInfo.graphicsMultiThreaded  " + SystemInfo.graphicsMultiThreaded);
    }
}
