/*
 * Fills a two-row race result popup for the player against one CPU and advances the level once the
 * player has finished. Update refills the rows every frame until both racers have finished. While
 * the controllable CPU is still racing, its time follows the race clock. The faster racer goes in
 * the upper row.
 */
using UnityEngine;
using UnityEngine.UI;

public class FinishPopup : MonoBehaviour
{
	/// <summary>
	/// Makes TryAdvanceLevel act only once per component instance.
	/// </summary>
	private bool triedAdvancing = false;
	public static int playerRaceAcrobaticsCount;
	public static float playerRaceTime;
	public static int cpuRaceAcrobaticsCount;
	public static float cpuRaceTime;
	public Text raceResultText;
	public FinishPopupEntry upperEntry;
	public FinishPopupEntry lowerEntry;

	private void OnEnable()
	{
		Fill();
	}

	private void Update()
	{
		if (!TiempoScript.finishPlayer || TiempoScript.finishCPU == false)
		{
			Fill();
		}
		if (TiempoScript.finishPlayer)
		{
			TryAdvanceLevel();
		}
	}

	private void Fill()
	{
		if (InteligenciaArtificial.isControllableIA)
		{
			cpuRaceTime = TiempoScript.instance.tiempoCarrera;
		}
		
		// The comparison is strict, so equal times put the player in the lower row and show "You
		// lose!".
		bool isPlayerResultOnTop = (playerRaceTime < cpuRaceTime);
		FinishPopupEntry upperEntryToFill = isPlayerResultOnTop ? upperEntry : lowerEntry;
		FinishPopupEntry lowerEntryToFill = isPlayerResultOnTop ? lowerEntry : upperEntry;
		
		raceResultText.text = (isPlayerResultOnTop ? "You win!" : "You lose!");
		
		upperEntryToFill.PlayerName = NameScript.namePlayer;
		upperEntryToFill.Time = playerRaceTime;
		upperEntryToFill.Points = Motorcycle_Controller.score;
		upperEntryToFill.AcrobaticsCount = playerRaceAcrobaticsCount;
		
		lowerEntryToFill.PlayerName = "CPU";
		lowerEntryToFill.Time = cpuRaceTime;
		lowerEntryToFill.Points = InteligenciaArtificial.scoreIA;
		lowerEntryToFill.AcrobaticsCount = cpuRaceAcrobaticsCount;
	}

	private void TryAdvanceLevel()
	{
		if (triedAdvancing == false)
		{
			EventManager.fallCount = 0;
			triedAdvancing = true;
			// The player wins by finishing while the CPU has not, or by having the lower time.
			bool playerWonDuel = ((TiempoScript.finishPlayer && TiempoScript.finishCPU == false) || playerRaceTime < cpuRaceTime);
			if (playerWonDuel)
			{
				ControlNiveles.AumentarNiveles();
			}
		}
	}
}
