/*
 * Fills a three-row result popup for the player, CPU and CPU 2, using the same static-data pattern
 * as the two-racer popup. Update refills the rows while any racer is unfinished. Each CPU that is
 * still racing takes the current race clock as its time. Rows are chosen by place. Once the player
 * finishes, the level advances a single time if the player beat both CPUs.
 */
using UnityEngine;
using UnityEngine.UI;

public class FinishPopupLevel4 : MonoBehaviour
{
	private bool triedAdvancing = false;
	public static int playerRaceAcrobaticsCount;
	public static float playerRaceTime;
	public static int cpu1RaceAcrobaticsCount;
	public static float cpu1RaceTime;
	public static int cpu2RaceAcrobaticsCount;
	public static float cpu2RaceTime;
	public Text raceResultText;
	/// <summary>
	/// Indexed by place: entries[0] is first, entries[1] second and entries[2] third, so the array
	/// needs at least three elements.
	/// </summary>
	public FinishPopupEntry[] entries;

	private void OnEnable()
	{
		Fill();
	}

	private void Update()
	{
		if (!TiempoScript.finishPlayer || TiempoScript.finishCPU == false || TiempoScript.finishCPU2 == false)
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
		gameObject.SetActive(true);
		if (InteligenciaArtificial.isControllableIA)
		{
			cpu1RaceTime = TiempoScript.instance.tiempoCarrera;
		}
		if (InteligenciaArtificialNivel4.isControllableIANivel4)
		{
			cpu2RaceTime = TiempoScript.instance.tiempoCarrera;
		}
		
		// Strict comparisons mean a racer counts as first only when faster than both others.
		bool playerPlacedFirst = (playerRaceTime < cpu1RaceTime && playerRaceTime < cpu2RaceTime);
		bool cpu1PlacedFirst = (cpu1RaceTime < playerRaceTime && cpu1RaceTime < cpu2RaceTime);
		bool cpu2PlacedFirst = (cpu2RaceTime < playerRaceTime && cpu2RaceTime < cpu1RaceTime);
		
		raceResultText.text = playerPlacedFirst ? "You win!" : "You lose!";
		
		// Example: player 50, CPU 40, CPU 2 60 puts CPU in entries[0], the player in entries[1]
		// and CPU 2 in entries[2]. Both CPUs still racing share the clock's time; CPU then goes
		// in entries[1].
		FinishPopupEntry entryForPlayer = playerPlacedFirst ? entries[0] : (IsValueBetween(playerRaceTime, cpu1RaceTime, cpu2RaceTime) ? entries[1] : entries[2]);
		FinishPopupEntry entryForCpu1 = cpu1PlacedFirst ? entries[0] : (IsValueBetween(cpu1RaceTime, playerRaceTime, cpu2RaceTime) || cpu1RaceTime == cpu2RaceTime ? entries[1] : entries[2]);
		FinishPopupEntry entryForCpu2 = cpu2PlacedFirst ? entries[0] : (IsValueBetween(cpu2RaceTime, playerRaceTime, cpu1RaceTime) ? entries[1] : entries[2]);
		
		entryForPlayer.PlayerName = NameScript.namePlayer;
		entryForPlayer.Time = playerRaceTime;
		entryForPlayer.Points = Motorcycle_Controller.score;
		entryForPlayer.AcrobaticsCount = FinishPopup.playerRaceAcrobaticsCount;
		
		entryForCpu1.PlayerName = "CPU";
		entryForCpu1.Time = cpu1RaceTime;
		entryForCpu1.Points = InteligenciaArtificial.scoreIA;
		entryForCpu1.AcrobaticsCount = cpu1RaceAcrobaticsCount;
		
		entryForCpu2.PlayerName = "CPU 2";
		entryForCpu2.Time = cpu2RaceTime;
		entryForCpu2.Points = InteligenciaArtificialNivel4.scoreIA2;
		entryForCpu2.AcrobaticsCount = cpu2RaceAcrobaticsCount;
	}

	/// <summary>
	/// True only when value lies strictly between the two limits, in either order. For example, 50
	/// with limits 60 and 40 is true, while 40 with the same limits is false.
	/// </summary>
	private bool IsValueBetween(float value, float limit1, float limit2)
	{
		return (value > limit1 && value < limit2) || (value > limit2 && value < limit1);
	}

	private void TryAdvanceLevel()
	{
		if (triedAdvancing == false)
		{
			EventManager.fallCount = 0;
			triedAdvancing = true;
			// Because && binds tighter than ||, this reads: the player finished while both CPUs
			// had not, or the player's time beats both CPU times.
			bool playerWonDuel = ((TiempoScript.finishPlayer && TiempoScript.finishCPU == false && TiempoScript.finishCPU2 == false) || playerRaceTime < cpu1RaceTime && playerRaceTime < cpu2RaceTime);
			if (playerWonDuel)
			{
				ControlNiveles.AumentarNiveles();
			}
		}
	}
}
