/// <summary>
/// Elements; godController reports its effects 0 to 4 as the first five, and -1 as none.
/// </summary>
public enum el
{
	water,
	fire,
	metal,
	wood,
	earth,
	none,
	neutral
}
