/// <summary>
/// The addresses the menu opens and the banner's ad unit id. No real ones are known: placeholders.
/// </summary>
public class Config {

    public const string URL_RATE = "https://example.com/rate";
    public const string URL_MORE = "https://example.com/more";
    public const string ID_BANNER = "banner-ad-unit-id";

}
