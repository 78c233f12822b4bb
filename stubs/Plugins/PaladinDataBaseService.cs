// Stand-in for the maker's own database service library, which this project cannot have: an empty class.
/// <summary>
/// The company library's database service. Only named by a using alias (AI_BOSS_IRONMAN); no
/// member of it is called.
/// </summary>
public static class PaladinDataBaseService
{
}
