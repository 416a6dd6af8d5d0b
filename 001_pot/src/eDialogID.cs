/// <summary>
/// The ids of a dialog's buttons; a dialog reports the id of the button that closed it as its
/// result (CommonDialog.eResult: ok 1, cansel 2).
/// </summary>
public static class eDialogID {
	public const int	ok		= 1;
	public const int	cancel	= 2;
}
