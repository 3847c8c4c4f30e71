/// <summary>
/// Three values, 0 to 2, named after Unity's Update, LateUpdate and FixedUpdate callbacks.
/// </summary>
public enum SmoothFollowUpdateType
{
	Update,
	LateUpdate,
	FixedUpdate
}
