/// <summary>
/// Aims an AI can take: load ki, use a card, hit, random, or none.
/// </summary>
public enum TargetAI
{
	none,
	loadKi,
	useCard,
	hit,
	random
}
