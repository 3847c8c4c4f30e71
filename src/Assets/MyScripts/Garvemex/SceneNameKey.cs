/// <summary>
/// Scene names passed to the loaders. Level scenes are LevelHead plus the level number, such as
/// "Level3"; the other entries are full scene names.
/// </summary>
public class SceneNameKey
{
    public const string cover = "gamecover";
    public const string levelselect = "levelselect";
    public const string howtoplay = "howtoplay";

    public const string Scene = "Scene";
    public const string garageScene = "Garage";
    public const string highScoreScene = "HighScore";
    public const string LevelHead = "Level";

    public const string freeMode = "FreeMode";

    public const string storeScene = "Store";
   
}
