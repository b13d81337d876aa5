/// <summary>
/// Dialogs reported to analytics by name.
/// </summary>
public enum DialogPopup
{
	SecretsDialog
}
