// Stand-in for the callbacks of the Apicrypt 2 companion client (BRILALIN.APICRYPT2.Communicator), written from its callers.
namespace BRILALIN.APICRYPT2.Communicator
{
	public delegate void onEndConnect();
	public delegate void onEndCall(OrderResponse response);
}
