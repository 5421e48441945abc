using System;

namespace Jaltarix.UserService.Common
{
	/// <summary>
	/// An instance that records when and by whom it was last changed.
	/// </summary>
	public interface IChanged
	{
		DateTime ChangeDate { get; set; }

		IUser ChangedBy { get; set; }
	}
}
