/// <summary>
/// The scenes that Scenes.getScene names.
/// </summary>
public enum ScenesList {THE_FIRST, GAME, CHOOSE_HERO}
