namespace Jaltarix.UserService.Common
{
	/// <summary>
	/// The data context an instance belongs to.
	/// </summary>
	public interface IDataContext
	{
	}
}
