/// <summary>
/// Five values: none, red, green, blue and CALC_SCORE, in that order.
/// </summary>
public enum ColorType {
	none,
	red,
	green,
	blue,
	CALC_SCORE
}
