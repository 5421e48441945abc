using System;

namespace Jaltarix.UserService.Common
{
	/// <summary>
	/// An instance that records when and by whom it was created.
	/// </summary>
	public interface ICreated
	{
		DateTime CreateDate { get; set; }

		IUser CreatedBy { get; set; }
	}
}
