/// <summary>
/// The fighter's state; each name is the animation clip it plays. Stand and Walk come first:
/// Character.Walk ignores input in every state after Walk.
/// </summary>
public enum State
{
	Stand,
	Walk,
	Punch,
	Dead,
	Revive,
	DamageNormal,
	DamageStrong,
	DamageSuper,
	DamageRepelent1,
	DamageRepelent2,
	Cansado,
	Carregando
}
