/// <summary>
/// What SplineWalker does at the end of the spline: stop, start over, or turn back.
/// </summary>
public enum SplineWalkerMode {
	Once,
	Loop,
	PingPong
}
