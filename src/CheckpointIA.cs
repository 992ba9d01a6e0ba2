/*
 * Keeps the AI bike's parts able to return to a saved pose. Start records each part's local
 * position and rotation. A trigger tagged "IA", or guardarPosi being set, records the positions
 * again. The static OnCaerseIA event starts a coroutine that stills the rigidbodies and writes the
 * saved values back. Rotations are only recorded in Start, so every respawn restores the starting
 * rotations.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CheckpointIA : MonoBehaviour
{
    public List<Rigidbody> rigidIA;
    public Transform motoIA;
    public Transform lastPositionIA;
    public bool activarRespawnIA;
    public bool guardarPosi;
    /// <summary>
    /// Index-aligned with listaRotacionStartIA and listaPosisCheckIA. Those lists are only appended
    /// to in Start, so they line up with this one only if they begin empty.
    /// </summary>
    public List<Transform> listaComponentesIA;
    public List<Quaternion> listaRotacionStartIA;
    public List<Vector3> listaPosisCheckIA;

    void OnEnable()
    {
        // The event is static, so every enabled CheckpointIA respawns its parts whenever any AI
        // fall is raised.
        EventManager.OnCaerseIA += LlamarCorrutinaRespawnIA;
    }
    void OnDisable()
    {
        EventManager.OnCaerseIA -= LlamarCorrutinaRespawnIA;
    }

    void Start()
    {
        activarRespawnIA = false;
        for (int i = 0; i < listaComponentesIA.Count; i++)
        {
            listaPosisCheckIA.Add(listaComponentesIA[i].localPosition);
            listaRotacionStartIA.Add(listaComponentesIA[i].localRotation);
        }
    }

    void LateUpdate()
    {
        // Rebuilt every frame only while guardarPosi is set; else the list keeps the local
        // positions taken at Start or at the last checkpoint.
        if (guardarPosi)
        {
            listaPosisCheckIA.Clear();
            for (int i = 0; i < listaComponentesIA.Count; i++)
            {
                listaPosisCheckIA.Add(listaComponentesIA[i].localPosition);
            }
        }
    }

    IEnumerator RespawnearIA()
    {
        Debug.Log("DentroDeLaCorrutinaDeRespawn");
        foreach (Rigidbody rigid in rigidIA)
        {
            rigid.velocity = Vector3.zero;
            rigid.angularVelocity = Vector3.zero;
            rigid.useGravity = false;
        }
        // Gravity stays off and velocities stay at zero for one physics step before the parts are
        // moved back.
        yield return new WaitForFixedUpdate();
        Debug.Log("SigoEnLaCorrutinaDeRespawn");
        foreach (Rigidbody rigid in rigidIA)
        {
            rigid.useGravity = true;
        }
        for (int j = 0; j < listaComponentesIA.Count; j++)
        {
            listaComponentesIA[j].position = lastPositionIA.position;
            // Both saved lists need an entry at index j for every component, or this throws an
            // out-of-range exception.
            listaComponentesIA[j].localPosition = listaPosisCheckIA[j];
            listaComponentesIA[j].localRotation = listaRotacionStartIA[j];
        }
        yield return new WaitForEndOfFrame();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "IA")
        {
            listaPosisCheckIA.Clear();
            for (int i = 0; i < listaComponentesIA.Count; i++)
            {
                listaPosisCheckIA.Add(listaComponentesIA[i].localPosition);
            }
        }
    }
    void LlamarCorrutinaRespawnIA()
    {
        StartCoroutine(RespawnearIA());
    }

}
