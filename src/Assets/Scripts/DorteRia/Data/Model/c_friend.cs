namespace DorteRia.Data.Model
{
	// One friend of the ranking bar (a FRIEND row of the game-info answer).
	public class c_friend
	{
		public string uid;
		public string fb_name;
		public int waiting; // seconds until this friend's bonus can be collected

		/// <summary>
		/// A waiting of 0 means the bonus can be collected now.
		/// </summary>
		public c_friend(string uid, string fb_name, int waiting)
		{
			this.uid = uid;
			this.fb_name = fb_name;
			this.waiting = waiting;
		}
	}
}
