using UnityEngine;

public class InteligenciaArtificial : MonoBehaviour
{
    public static bool isControllableIA;
    public static int scoreIA;
}
