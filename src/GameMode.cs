/*
 * Game modes; Non comes first so that unset game data reads as no mode.
 */
public enum GameMode
{
    Non,
    Standard,
    Hostage
}
