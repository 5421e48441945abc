/*
 * XML-serializable settings listing provider type names, which the persistence service resolves
 * through its container and adds as providers in list order.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Jaltarix.PersistenceService
{
	/// <summary>
	/// Description of PersistenceServiceConfiguration.
	/// </summary>
	[Serializable()]
	[XmlRoot("PersistenceServiceConfiguration")]
	public class PersistenceServiceConfiguration
	{
		public PersistenceServiceConfiguration()
		{
		}
		
		public List<string> Providers
		{
			get{return providers;}
			set{providers=value;}
		}
		/// <summary>
		/// Starts empty, not null; the service throws NoProvidersLoadedException when this list is
		/// null or empty.
		/// </summary>
		List<string> providers = new List<string>();
	}
}
