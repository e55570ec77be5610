/*
 * A plain holder, not a response type, for an id, a content type and an order id, with common
 * defaulting to true.
 */
namespace E
{
	public class EReturnCach
	{
		public int id;
		public EContentType type;
		public int orderid;
		public bool common = true;
		public EReturnCach()
		{
		}
	}
}
