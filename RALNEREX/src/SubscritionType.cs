/// <summary>
/// Social channels, numbered Facebook = 0 through Discord = 4.
/// </summary>
public enum SubscritionType
{
    Facebook,
    YouTube,
    Reddit,
    Twitter,
    Discord
}
