/// <summary>
/// Chooses between two text kinds, GUIText and TextMesh.
/// </summary>
public enum TextTypeEnum { GUIText, Text_Mesh }
