/// <summary>
/// A serializable value type with no fields.
/// </summary>
[System.Serializable]
public struct MiniGameUnlockData
{
}
