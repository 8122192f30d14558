using UnityEngine;

public class StarsController : MonoBehaviour {

	/// <summary>
	/// Turned on when the stair door raises LevelEnded.
	/// </summary>
	public GameObject victoryScreen; //tela de fim de fase quando o jogador atravessa a porta

	private bool runTimer = true;

	private int damageAmount;
	private int damageNum;
	private int totalEnemies;
	private int enemiesKilled;
	private int targetKills;
	private float levelTime;
	private float targetTime;

	public int numChancesVida;

	private Character player;


	// Use this for initialization
	void Start () 
	{
		// Needs an object tagged "Player" with a Character component when this starts.
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<Character>();
		player.TookHit += TookHitEvent;

		// Enemies that already exist at Start are registered here, and ones spawned later through
		// ZombieSpawned.
		GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("Enemy"); 

		foreach(GameObject go in gameObjects) {
			Character character = go.GetComponent<Character>(); //Se for objeto do jogo de zumbi
			if(character != null) {
				RegisterDieEvent(character); //Auto-explicativo. Método RegisterDieEvent para contar zumbis mortos.
			}
		}
		
		DoorZombie[] doors = GameObject.FindObjectsOfType(typeof(DoorZombie)) as DoorZombie[];//Pegar porta de aparecimento de zumbis no jogo.
		foreach(DoorZombie door in doors) {
			door.ZombieSpawned += ZombieSpawned; //Se spawnar um zumbi chama a função ZombieSpawned
		}

		StairDoor stair = GameObject.FindObjectOfType(typeof(StairDoor)) as StairDoor; //Pegar porta do fim do jogo.

		// Stops the timer first so the time used for the star check is the moment the level ended.
		// The large invincibility value keeps the player from taking more hits during the victory
		// screen.
		stair.LevelEnded += () => {
			runTimer = false;
			//Calculo de estrelas!
			CalculateStars();
			victoryScreen.SetActive(true);
			player.setInvencivel(999);
		};


		// Score.GetFloor is one-based, so it is reduced by one to index the tables. The stars are
		// saved under the reversed slot computed in CalculateStars.
		targetTime = StarTimes.secondsForEachFloor[Score.GetFloor()-1];
		targetKills = StarZombiesKill.zombiesDeadForEachFloor[Score.GetFloor()-1];
		numChancesVida = StarDamages.numDamagesForEachFloor[Score.GetFloor()-1];
	}

	void ZombieSpawned (Character enemy)
	{
		RegisterDieEvent(enemy); //Auto-explicativo. Método RegisterDieEvent para contar zumbis mortos.
	}

	void Update () 
	{
		if (runTimer) 
		{
			levelTime += Time.deltaTime;
		}
	}

	public float TargetTime {
		get {
			return targetTime;
		}
	}
	
	public float LevelTime {
		get {
			return levelTime;
		}
	}
	
	public int TotalEnemies {
		get {
			return totalEnemies;
		}
	}
	
	public int EnemiesKilled {
		get {
			return enemiesKilled;
		}
	}
	
	public int TargetKills {
		get {
			return targetKills;
		}
	}
	
	public int DamageAmount
	{
		get
		{
			return damageAmount;
		}
	}

	public int DamageNum
	{
		get
		{
			return damageNum;
		}
	}

	private void EnemyDied(Character character) //Contagem de zumbis mortos.
	{
		enemiesKilled++;
		// Kills are capped at the target, so EnemiesKilled never goes above TargetKills.
		if (enemiesKilled > targetKills) {
			enemiesKilled = targetKills;
		}
	}

	private void RegisterDieEvent(Character character) 
	{
		character.Died += EnemyDied;
	}

	/// <summary>
	/// Each of the three stars is checked separately, so a run can earn any combination of them.
	/// Being equal to a limit still earns the star.
	/// </summary>
	public void CalculateStars()
	{
		if (damageNum <= numChancesVida) //Verificar se o número de vezes que tomou dano foi dentro do Teto determinado por TIPS.
		{
			SaveGame.SetStarsDamage(Floor.GetFloorCount() - Score.GetFloor() + 1); //Ser estrela condiz com número da fase!
		}
		if (enemiesKilled >= targetKills) //Verificar se o número de zumbis mortos foi alto o suficiente!
		{
			SaveGame.SetStarsKill(Floor.GetFloorCount() - Score.GetFloor() + 1);
		}
		if (levelTime <= targetTime) //Verifica se tempo do level foi menor que tempo requerido!
		{
			SaveGame.SetStarsTime(Floor.GetFloorCount() - Score.GetFloor() + 1);
		}
	}

	/// <summary>
	/// Hit count and total damage are tracked separately; only the count is used for the damage
	/// star.
	/// </summary>
	public void TookHitEvent(object sender, ComboData c) //Contar o dano e as vezes que o jogador foi atingido.
	{
		damageAmount += c.damagepoints;
		damageNum++;
	}

}
