/*
 * Builds a request with action um whose Encode writes the memo type, id, title, content, num and
 * time as form fields. Set the properties before Encode runs.
 */
namespace E
{
	public class Pk_CS_GetMyMemoInfo : BaseHttpRequest
	{
		private EMemoRequestType memoUpdateType;

		private int memoId;

		/// <summary>
		/// title and content start as empty strings, so when they are not set, Encode sends empty
		/// text rather than null.
		/// </summary>
		private string title = string.Empty;

		private string content = string.Empty;

		private int num;

		private long time;

		public EMemoRequestType MemoUpdateType
		{
			get
			{
				return this.memoUpdateType;
			}
			set
			{
				this.memoUpdateType = value;
			}
		}

		public int MemoId
		{
			get
			{
				return this.memoId;
			}
			set
			{
				this.memoId = value;
			}
		}

		public string Title
		{
			get
			{
				return this.title;
			}
			set
			{
				this.title = value;
			}
		}

		public string Content
		{
			get
			{
				return this.content;
			}
			set
			{
				this.content = value;
			}
		}

		public int Num
		{
			get
			{
				return this.num;
			}
			set
			{
				this.num = value;
			}
		}

		public long Time
		{
			get
			{
				return this.time;
			}
			set
			{
				this.time = value;
			}
		}

		public Pk_CS_GetMyMemoInfo()
		{
			this.action = "um";
		}

		public override void Encode()
		{
			// The enum is sent as its integer value; title and content go through WriteUTF, and
			// the numbers go through ToString.
			base.AddFormDic("t", ((int)this.MemoUpdateType).ToString());
			base.AddFormDic("i", this.MemoId.ToString());
			base.AddFormDic("tit", this.WriteUTF(this.Title));
			base.AddFormDic("c", this.WriteUTF(this.content));
			base.AddFormDic("n", this.num.ToString());
			base.AddFormDic("time", this.time.ToString());
		}
	}
}
