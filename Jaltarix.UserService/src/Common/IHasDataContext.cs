namespace Jaltarix.UserService.Common
{
	/// <summary>
	/// An instance that belongs to a data context.
	/// </summary>
	public interface IHasDataContext
	{
		IDataContext DataContext { get; set; }
	}
}
