/*
 * Saves and restores the player bike's pose the same way as the AI checkpoint, and also moves this
 * trigger along a route. When an object tagged "Motorcycle" enters, the particles are recoloured
 * and sped up. The parts' local positions are recorded again and the trigger jumps to the next
 * entry in checkpointPositions. The static OnCaerse event runs the respawn, which also resets
 * Motorcycle_Controller.score to 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CheckpointJugador : MonoBehaviour
{
   public ParticleSystem particleCheckpoint;
    public ParticleSystem particleCheckpoint1;

    public List<Rigidbody> rigidJugador;
    public Transform moto;
    public Transform lastPosition;
    public bool activarRespawn;
    public List<Transform> listaComponentes;
    public List<Quaternion> listaRotacionStart;
    public List<Vector3> listaPosisCheck;
    public List<Transform> checkpointPositions;
    /// <summary>
    /// Starts at 0 and is incremented before use, so the first pass moves the trigger to
    /// checkpointPositions[1] and entry 0 is never a target. Past the last entry the trigger stays
    /// where it is while the index keeps rising.
    /// </summary>
    private int currentCheckpointIndex = 0;

    void OnDisable()
    {
        EventManager.OnCaerse -= LlamarCorrutinaRespawn;
    }
    void OnEnable()
    {
        EventManager.OnCaerse += LlamarCorrutinaRespawn;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "Motorcycle")
        {
             particleCheckpoint.startColor = new Color32(58, 63, 169, 128);
            particleCheckpoint1.startColor = new Color32(58, 63, 169, 128);
            particleCheckpoint.playbackSpeed = 10;
            particleCheckpoint1.playbackSpeed = 10;
            listaPosisCheck.Clear();
            for (int i = 0; i < listaComponentes.Count; i++)
            {
                listaPosisCheck.Add(listaComponentes[i].localPosition);
            }

            currentCheckpointIndex++;
            if (currentCheckpointIndex < checkpointPositions.Count)
            {
                transform.position = checkpointPositions[currentCheckpointIndex].position;
            }
        }
    }

    void Start()
    {
        activarRespawn = false;
        for (int i = 0; i < listaComponentes.Count; i++)
        {
            listaPosisCheck.Add(listaComponentes[i].localPosition);
            listaRotacionStart.Add(listaComponentes[i].localRotation);
        }
    }
    void LlamarCorrutinaRespawn()
    {
        Debug.Log("LLamarCorrutinaRespawn");
        // StartCoroutine runs Respawnear up to its first yield at once, so the velocities are
        // already zeroed when crash is cleared on the next line.
        StartCoroutine(Respawnear());
       Motorcycle_Controller.crash = false;
    }
    IEnumerator Respawnear()
    {
        Debug.Log("DentroDeLaCorrutinaDeRespawn");
        foreach (Rigidbody rigid in rigidJugador)
        {
            rigid.velocity = Vector3.zero;
            rigid.angularVelocity = Vector3.zero;
            rigid.useGravity = false;

        }
        yield return new WaitForFixedUpdate();
        Debug.Log("SigoEnLaCorrutinaDeRespawn");
        foreach (Rigidbody rigid in rigidJugador)
        {
            rigid.useGravity = true;
        }
        for (int j = 0; j < listaComponentes.Count; j++)
        {
            listaComponentes[j].position = lastPosition.position;
            listaComponentes[j].localPosition = listaPosisCheck[j];
            listaComponentes[j].localRotation = listaRotacionStart[j];
        }

        // The score is reset only after the parts are placed back, one physics step after the
        // fall.
        Motorcycle_Controller.score = 0;

        yield return new WaitForEndOfFrame();

    }

}
