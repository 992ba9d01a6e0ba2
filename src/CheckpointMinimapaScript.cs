/*
 * Places this minimap marker once, at Start, by scaling the checkpoint's world x distance from the
 * track start into the minimap's local x range. For example, track start 0, goal 200, checkpoint
 * 50, minimap start -100 and goal 100 give 50*200/200 = 50, so x = -50. The y and z values are
 * copied from the minimap start.
 */
using UnityEngine;

public class CheckpointMinimapaScript : MonoBehaviour
{
    public Transform objCheckPoint;
    public Transform metaRadar;
    public Transform metaPista;
    public Transform inicioMiniMap;
    public Transform inicioPista;
    float distanciaInicioAObjeto;
    float distanciaRadar;
    float distanciaPista;
    float multiplicadorDistancia;
    float posicionDeX;
    float posiInicialX;
    float posiObjetivo;

    void Start()
    {
        distanciaInicioAObjeto = objCheckPoint.position.x - inicioPista.position.x;
        distanciaRadar = metaRadar.localPosition.x - inicioMiniMap.localPosition.x;
        distanciaPista = metaPista.position.x - inicioPista.position.x;
        posiObjetivo = (distanciaInicioAObjeto * distanciaRadar) / distanciaPista;
        transform.localPosition = new Vector3(posiObjetivo + inicioMiniMap.localPosition.x, inicioMiniMap.localPosition.y, inicioMiniMap.localPosition.z);

    }
}
