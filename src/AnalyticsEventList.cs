/// <summary>
/// Names of the custom analytics events.
/// </summary>
public class AnalyticsEventList
{
	/// <summary>
	/// Each value is its constant's name in lower case. Keeping that pattern for new events keeps
	/// the names uniform.
	/// </summary>
	public const string APP_STARTED = "app_started";
	public const string WELCOME_SCREEN = "welcome_screen";
	public const string NEW_GAME = "new_game";
	public const string GAME_OVER = "game_over";
	public const string FACEBOOK_PROMPTED = "facebook_prompted";
	public const string FACEBOOK_CONNECTED = "facebook_connected";
	public const string OPEN_LEADERBOARD = "open_leaderboard";
	public const string PRESS_SHARE = "press_share";
	public const string RATE_PROMPT = "rate_prompt";
	public const string RATE_ACCEPT = "rate_accept";
	public const string RATE_DENY = "rate_deny";
	public const string RATE_REMIND = "rate_remind";
	public const string RATE_BUTTON = "rate_button";
	public const string EVERY_PLAY_GALLERY = "every_play_gallery";
	public const string EVERY_PLAY_SHARE = "every_play_share";
	/// <summary>
	/// GACHA_BUTTON_PRESSED is separate from the two token events, so a press and the token
	/// actually played are counted apart.
	/// </summary>
	public const string GACHA_BUTTON_PRESSED = "gacha_button_pressed";
	public const string GACHA_NORMAL_TOKEN = "gacha_normal_token";
	public const string GACHA_PREMIUM_TOKEN = "gacha_premium_token";
	public const string TRANSACTION_SUCCESS = "transaction_success";
	public const string TRANSACTION_FAILED = "transaction_failed";
	/// <summary>
	/// COIN_COLLECTED and DISTANCE_REACHED name in-game progress events, while the rest name
	/// screens, prompts, sharing and purchases.
	/// </summary>
	public const string ADS_PRESSED = "ads_pressed";
	public const string COIN_COLLECTED = "coin_collected";
	public const string DISTANCE_REACHED = "distance_reached";
}
