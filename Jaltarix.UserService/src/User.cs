using System;

namespace Jaltarix.UserService
{
	using Common;
	using System;
	using SRef = SharedResources;

	/// <summary>
	/// Domain entity type that represents a user.
	/// </summary>
	internal class User : IUser, IInstanceIdentifier, IHasDataContext, IChanged, ICreated
	{
		// For this sample, we just use simple public automatic properties

		public virtual Int64 Id { get; set; }

		/// <summary>
		/// Every member is virtual, so a subclass can override any of them.
		/// </summary>
		public virtual string FirstName { get; set; }

		public virtual Boolean IsActive { get; set; }

		public virtual string LastName { get; set; }

		public virtual string Password { get; set; }

		public virtual string ShortName { get; set; }

		public virtual string Username { get; set; }


		/// <summary>
		/// DateTime is a value type, so an unset ChangeDate or CreateDate reads as
		/// DateTime.MinValue rather than null.
		/// </summary>
		public virtual DateTime ChangeDate { get; set; }

		public virtual IUser ChangedBy { get; set; }

		public virtual DateTime CreateDate { get; set; }

		public virtual IUser CreatedBy { get; set; }

		public virtual IDataContext DataContext { get; set; }

	}
}
