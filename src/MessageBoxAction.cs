/// <summary>
/// Lists what a message box can do; CLOSE is the only action.
/// </summary>
public enum MessageBoxAction
{
	CLOSE
}
