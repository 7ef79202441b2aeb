public enum MessageBoxAction
{
	CLOSE
}
