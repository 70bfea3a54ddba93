namespace com.quavanex.PPRNBregistry.report
{
	/// <summary>
	/// Marks a widget whose content can be reported: the report manager keeps such widgets.
	/// </summary>
	public interface ReportInterface
	{
	}
}
