/// <summary>
/// Immutable pair of game mode and level data, set once by the constructor.
/// </summary>
public struct SinglePlayerGameData
{
    private GameMode mode;
    private LevelData levelData;

    public SinglePlayerGameData(GameMode mode, LevelData data)
    {
        this.mode = mode;
        this.levelData = data;
    }

    public GameMode Mode => mode;
    public LevelData LevelData => levelData;

}
