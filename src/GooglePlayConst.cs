/// <summary>
/// Holds string identifiers as public constants, each named with an achievement_ or leaderboard_
/// prefix, so other code can refer to an entry by a readable name instead of an opaque literal. The
/// class is static with no methods or state, so it needs no setup and no call order. Because the
/// members are const, code that uses them gets the value copied in when it is built, so a change
/// here reaches that code only once it is rebuilt.
/// </summary>
public static class GooglePlayConst
{
	/// <summary>
	/// Achievement names follow recurring shapes: a character (the_echo), that character's planet
	/// (the_planet_of_echo) and a happy_rose_on_ form for the same planet; the members are not
	/// listed in these groups.
	/// </summary>
	public const string achievement_the_planet_of_echo = "CgkI5P3rx7APEAIQJw";

	public const string achievement_the_conceited_mans_planet = "CgkI5P3rx7APEAIQKA";

	public const string achievement_stubborn_as_a_stone = "CgkI5P3rx7APEAIQTA";

	public const string achievement_lost_planet = "CgkI5P3rx7APEAIQSQ";

	public const string achievement_the_businessman = "CgkI5P3rx7APEAIQGw";

	/// <summary>
	/// Lost planet gets its own perfect_time and all_drops achievements, and no leaderboard
	/// constant here names it.
	/// </summary>
	public const string achievement_perfect_time_on_level_lost_planet = "CgkI5P3rx7APEAIQSw";

	/// <summary>
	/// Leaderboards come in pairs for each level, one name ending in time and one in teardrops,
	/// with level and suffix joined without a separator, as in mysterious_foresttime.
	/// </summary>
	public const string leaderboard_mysterious_forestteardrops = "CgkI5P3rx7APEAIQNg";

	public const string leaderboard_secret_cavetime = "CgkU2L2ts9BSKHPNFq";

	public const string leaderboard_sea_breezetime = "CgkI5P3rx7APEAIQQA";

	public const string leaderboard_celestial_heightstime = "CgkI5P3rx7APEAIQOg";

	public const string achievement_the_lazy_mans_planet = "CgkI5P3rx7APEAIQKw";

	/// <summary>
	/// The earth pair puts an underscore before the suffix, as earth_teardrops and earth_time,
	/// unlike the other levels, so any lookup by name must use exactly this spelling.
	/// </summary>
	public const string leaderboard_earth_teardrops = "CgkI5P3rx7APEAIQRQ";

	public const string achievement_unseen_agility = "CgkI5P3rx7APEAIQAg";

	public const string achievement_the_geographer = "CgkI5P3rx7APEAIQGg";

	public const string achievement_happy_rose_on_the_lamplighters_planet = "CgkI5P3rx7APEAIQFQ";

	/// <summary>
	/// Tiered achievements such as taking_care_of_rose and inspirer use a separate constant per
	/// level, 1 to 3, rather than one identifier shared across levels.
	/// </summary>
	public const string achievement_taking_care_of_rose_level_1 = "CgkI5P3rx7APEAIQBQ";

	public const string achievement_taking_care_of_rose_level_2 = "CgkI5P3rx7APEAIQBg";

	public const string achievement_taking_care_of_rose_level_3 = "CgkI5P3rx7APEAIQBw";

	public const string leaderboard_mysterious_foresttime = "CgkI5P3rx7APEAIQQQ";

	public const string achievement_happy_rose_on_snakes_planet = "CgkI5P3rx7APEAIQRA";

	public const string leaderboard_earth_time = "CgkI5P3rx7APEAIQRg";

	public const string achievement_the_little_prince = "CgkI5P3rx7APEAIQCw";

	public const string achievement_inspirer_level_1 = "CgkI5P3rx7APEAIQCA";

	public const string achievement_inspirer_level_2 = "CgkI5P3rx7APEAIQCQ";

	public const string achievement_inspirer_level_3 = "CgkI5P3rx7APEAIQCg";

	public const string leaderboard_magical_hillstime = "CgkI5P3rx7APEAIQOw";

	public const string leaderboard_burning_volcanostime = "CgkI5P3rx7APEAIQPA";

	public const string achievement_the_switchman = "CgkI5P3rx7APEAIQIA";

	public const string achievement_happy_rose_on_the_switchmans_planet = "CgkI5P3rx7APEAIQFg";

	public const string leaderboard_magical_hillsteardrops = "CgkI5P3rx7APEAIQMA";

	public const string leaderboard_hurrying_trainstime = "CgkI5P3rx7APEAIQPg";

	public const string achievement_the_king = "CgkI5P3rx7APEAIQGA";

	public const string leaderboard_eternal_winterteardrops = "CgkI5P3rx7APEAIQLA";

	public const string achievement_happy_rose_on_the_lazy_mans_planet = "CgkI5P3rx7APEAIQFw";

	public const string achievement_skill_of_a_master = "CgkI5P3rx7APEAIQAw";

	public const string achievement_happy_rose_on_the_planet_of_echo = "CgkI5P3rx7APEAIQEw";

	public const string leaderboard_sweltering_canyonteardrops = "CgkI5P3rx7APEAIQLg";

	public const string leaderboard_sweltering_canyontime = "CgkI5P3rx7APEAIQOQ";

	public const string leaderboard_eternal_wintertime = "CgkI5P3rx7APEAIQNw";

	public const string leaderboard_celestial_heightsteardrops = "CgkI5P3rx7APEAIQLw";

	public const string achievement_the_seagull = "CgkI5P3rx7APEAIQGQ";

	public const string leaderboard_forgotten_asteroidtime = "CgkI5P3rx7APEAIQOA";

	public const string achievement_the_kings_planet = "CgkI5P3rx7APEAIQIg";

	public const string leaderboard_impassible_junglestime = "CgkI5P3rx7APEAIQPQ";

	public const string leaderboard_forgotten_asteroidteardrops = "CgkI5P3rx7APEAIQLQ";

	public const string achievement_lets_make_the_world_better = "CgkI5P3rx7APEAIQDA";

	public const string achievement_flying_fox = "CgkI5P3rx7APEAIQBA";

	public const string achievement_the_businessmans_planet = "CgkI5P3rx7APEAIQJQ";

	public const string leaderboard_secret_caveteardrops = "CgpC7M2lo1KOJCDGAO";

	public const string achievement_the_lamplighter = "CgkI5P3rx7APEAIQHw";

	/// <summary>
	/// Snake entries are the_snake, the_snakes_planet and happy_rose_on_snakes_planet, the last
	/// without the the_ that the other happy_rose_on_ names carry.
	/// </summary>
	public const string achievement_the_snakes_planet = "CgkI5P3rx7APEAIQQw";

	public const string achievement_happy_rose_on_the_geographers_planet = "CgkI5P3rx7APEAIQEA";

	public const string achievement_wild_endurance = "CgkI5P3rx7APEAIQAQ";

	public const string leaderboard_hurrying_trainsteardrops = "CgkI5P3rx7APEAIQMw";

	public const string achievement_the_conceited_man = "CgkI5P3rx7APEAIQHg";

	public const string achievement_the_tipplers_planet = "CgkI5P3rx7APEAIQJg";

	public const string achievement_the_tippler = "CgkI5P3rx7APEAIQHA";

	public const string leaderboard_sea_breezeteardrops = "CgkI5P3rx7APEAIQNQ";

	public const string achievement_happy_rose_on_the_kings_planet = "CgkI5P3rx7APEAIQDg";

	public const string achievement_the_switchmans_planet = "CgkI5P3rx7APEAIQKg";

	public const string leaderboard_impassible_junglesteardrops = "CgkI5P3rx7APEAIQMg";

	public const string achievement_happy_rose_on_the_tipplers_planet = "CgkI5P3rx7APEAIQEg";

	/// <summary>
	/// making_acquaintances, wild_endurance, unseen_agility, skill_of_a_master and flying_fox fit
	/// no character, planet or level set.
	/// </summary>
	public const string achievement_making_acquaintances = "CgkI5P3rx7APEAIQAA";

	public const string achievement_the_snake = "CgkI5P3rx7APEAIQQg";

	public const string achievement_the_geographers_planet = "CgkI5P3rx7APEAIQJA";

	public const string achievement_the_lazy_man = "CgkI5P3rx7APEAIQIQ";

	public const string achievement_happy_rose_on_the_conceited_mans_planet = "CgkI5P3rx7APEAIQFA";

	public const string achievement_the_seagulls_planet = "CgkI5P3rx7APEAIQIw";

	public const string achievement_the_lamplighters_planet = "CgkI5P3rx7APEAIQKQ";

	public const string achievement_happy_rose_on_the_businessmans_planet = "CgkI5P3rx7APEAIQEQ";

	public const string leaderboard_burning_volcanosteardrops = "CgkI5P3rx7APEAIQMQ";

	public const string achievement_all_drops_on_level_lost_planet = "CgkI5P3rx7APEAIQSg";

	public const string achievement_happy_rose_on_the_seagulls_planet = "CgkI5P3rx7APEAIQDw";

	public const string achievement_the_echo = "CgkI5P3rx7APEAIQHQ";

	/// <summary>
	/// happy_rose has no planet suffix, apart from the per-planet happy_rose_on_ members.
	/// </summary>
	public const string achievement_happy_rose = "CgkI5P3rx7APEAIQDQ";
}
