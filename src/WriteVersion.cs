/*
 * Writes "v. " and the application version into the Text on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

public class WriteVersion : MonoBehaviour
{
    private Text versionLab;
    void Start()
    {
        versionLab = gameObject.GetComponent<Text>();
        versionLab.text = "v. " + Application.version;
    }
}
