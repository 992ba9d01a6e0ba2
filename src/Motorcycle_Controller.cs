using UnityEngine;

public class Motorcycle_Controller : MonoBehaviour
{
    public static bool crash;
    public static bool crashed;
    public static bool isControllable;
    public static int score;

    public bool forMobile;
    public bool airFlip;
}
