/// <summary>
/// Names the GUI parts Health, Bullet and Clip as 0 to 2; Init takes 3 implicitly.
/// </summary>
[System.Serializable]
public enum GUIComponent
{
	Health = 0,
	Bullet = 1,
	Clip = 2,
	Init
}
