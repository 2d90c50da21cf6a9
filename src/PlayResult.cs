/// <summary>
/// Outcome of a play step; None, listed first, is the default value.
/// </summary>
public enum PlayResult
{
 None,Success,Fail,Complete,GameOver
}
