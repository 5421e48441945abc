namespace Jaltarix.UserService
{
	/// <summary>
	/// The part's shared resources; none are read yet.
	/// </summary>
	internal static class SharedResources
	{
	}
}
