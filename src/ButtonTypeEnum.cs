/// <summary>
/// Three kinds of button: a GUI button, an in-game button and an outer GUI button.
/// </summary>
public enum ButtonTypeEnum { GUIButton, InGameButton, OuterGuiButton }
