using System;

namespace Jaltarix.UserService.Common
{
	/// <summary>
	/// The data of a user.
	/// </summary>
	public interface IUser
	{
		string FirstName { get; set; }

		Boolean IsActive { get; set; }

		string LastName { get; set; }

		string Password { get; set; }

		string ShortName { get; set; }

		string Username { get; set; }
	}
}
