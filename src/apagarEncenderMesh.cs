/*
 * Enables this object's MeshRenderer 0.1 seconds after Start, by invoking apagar.
 */
using UnityEngine;

public class apagarEncenderMesh : MonoBehaviour {
    MeshRenderer mr;
    GameObject piloto;
	// Use this for initialization
	void Start ()
    {
        piloto = GameObject.Find("piloto");
        mr = GetComponent<MeshRenderer>();
        Invoke("apagar", .1f);
	}

    void apagar()
    {
        mr.enabled = true;
    }
}
