/*
 * Supplies the report service factory: one Services object, built once from a fixed key, hands out
 * a factory for that key on each read.
 */
using Ease.Core.Framework;

namespace Ease.SearchTools.Objects
{
	internal class LocalFactory
	{
		#region Configuration
			private const string serviceKey="reportServiceHandler";
		#endregion

		#region Contructor and Properties
			static LocalFactory()
			{ 
				_svc = new Services(serviceKey);
			}
			private static Services _svc;

			public static ServiceFactory Facory
			{
				get { return _svc.KeyBaseFactory(serviceKey); }
			}
		#endregion
	}
}
