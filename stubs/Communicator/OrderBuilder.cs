// Stand-in for the order builder of the Apicrypt 2 companion client (BRILALIN.APICRYPT2.Communicator), written from its callers.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace BRILALIN.APICRYPT2.Communicator
{
	public class OrderBuilder
	{
		private Order order = new Order();

		public string ApplicationId { get; set; }

		// A new action starts a new order: the parameters of the previous one are dropped.
		public OrderBuilder SetAction(string action)
		{
			order = new Order { Action = action };
			return this;
		}

		public OrderBuilder AddOrReplaceParam(string name, object value)
		{
			order.Params[name] = Convert.ToString(value, CultureInfo.InvariantCulture);
			return this;
		}

		public Order Build()
		{
			return new Order { ApplicationId = ApplicationId, Action = order.Action, Params = new Dictionary<string, string>(order.Params) };
		}
	}
}
