/// <summary>
/// A stored row seen as a key and its value (a mob or weapon name and its count).
/// </summary>
public interface IPair
{
	object GetKey();

	object GetValue();
}
