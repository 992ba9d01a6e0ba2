public class TiempoScript : Singletone<TiempoScript>
{
    public static bool finishPlayer;
    public static bool finishCPU;
    public static bool finishCPU2;

    public float tiempoCarrera;
}
