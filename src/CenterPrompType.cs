/// <summary>
/// Kinds of centre notice. A later kind outranks an earlier one (CenterPrompCtrl compares them).
/// </summary>
public enum CenterPrompType
{
	Normal,
	Immediate,
	Battery,
	TelePhone,
	Temprature
}
