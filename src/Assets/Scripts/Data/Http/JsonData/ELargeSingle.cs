/**大额交易详细**/
using UnityEngine;

namespace E
{
public class ELargeSingle : BaseHttpResponse
{
	public int id;
	
	public float price;

	public int count;

	public long time;

	public float total;



	public ELargeSingle()
	{
	}
	public override void DecodeJson(LitJson.JsonData res)
	{
		this.id  = this.getInt(res, "id");
		this.price  = this.getFloat(res, "dealprice");
		this.count  = this.getInt(res, "dealcount");
		this.time  = this.getLong(res, "dealtime");
		// total is the absolute traded value; for example, price 12.5 and count -4 give 50. It is
		// derived here and never read from JSON.
		total=Mathf.Abs (price*count);
	}

}
}
