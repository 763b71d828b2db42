/// <summary>
/// The cup won with each conference. RANIDA_CUP is another name of RENRIVIK_CUP; the full name is
/// declared first so ToString, which builds reward and trophy codes, gives it.
/// </summary>
public enum CupType
{
	NONE = 0,
	ALLFILIPINO_CUP = 1,
	COMMISSIONERS_CUP = 2,
	GOVERNORS_CUP = 3,
	RENRIVIK_CUP = 4,
	RANIDA_CUP = RENRIVIK_CUP,
	CHRISTMAS_CUP = 5,
	GRANDSLAM_CUP = 6
}
