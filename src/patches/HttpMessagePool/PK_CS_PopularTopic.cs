/*
 * Builds a request with action gfph and no form fields, since Encode adds nothing.
 */
namespace E
{
	public class PK_CS_PopularTopic : BaseHttpRequest
	{
		public PK_CS_PopularTopic()
		{
			this.action = "gfph";
		}

		public override void Encode()
		{
		}
	}
}
