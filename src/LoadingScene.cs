/// <summary>
/// Two scene choices, menu and game, numbered from zero.
/// </summary>
public enum LoadingScene
{
    Menu = 0,
    Game = 1
}
