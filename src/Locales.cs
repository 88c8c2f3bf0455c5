/// <summary>
/// The four language codes; UniMulti falls back to en.
/// </summary>
public enum Locales
{
	en,
	hu,
	jp,
	pt
}
