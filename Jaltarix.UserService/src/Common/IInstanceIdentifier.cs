using System;

namespace Jaltarix.UserService.Common
{
	/// <summary>
	/// An instance identified by its key.
	/// </summary>
	public interface IInstanceIdentifier
	{
		Int64 Id { get; set; }
	}
}
