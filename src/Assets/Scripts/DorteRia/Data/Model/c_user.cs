namespace DorteRia.Data.Model
{
	// The player, built from the game-info answer (c_xml.obj); type 0 Facebook, 2 guest
	// (whose first argument is its unique_id, not the member id).
	public class c_user
	{
		public string uid;
		public string fb_fname;
		public string fb_name;
		public int level;
		public long exp;
		public long coin;
		public int lobby_freespin;
		public int collect_left_time; // seconds until the hourly bonus

		/// <summary>
		/// Values come as text from the answer. Only the fields kept here are read from the
		/// arguments.
		/// </summary>
		public c_user(int type, string mid, string uid, string locale, string sex, string age, string exp, string level, string coin,
			string fb_fname, string fb_name, string fb_imgsrc, string like_app, string lobby_freespin, string total_spend, string total_gain,
			string slot_last_mid, string vip_left_time, string is_vip, string achieve_count, string invite_success, string freespin_reward_date,
			string reg_date, string last_access_date, string visit_count, string neighbor_count, string like, string collect_left_time,
			string collect_chips, string reserved, string have_purchase)
		{
			this.uid = uid;
			this.fb_fname = fb_fname;
			this.fb_name = fb_name;
			// level, lobby_freespin and collect_left_time are read as long and then cast to int.
			this.level = (int)ToLong(level);
			this.exp = ToLong(exp);
			this.coin = ToLong(coin);
			this.lobby_freespin = (int)ToLong(lobby_freespin);
			this.collect_left_time = (int)ToLong(collect_left_time);
		}

		/// <summary>
		/// Null or non-numeric text becomes 0 instead of throwing. The explicit nulls passed for
		/// guests land here.
		/// </summary>
		static long ToLong(string s)
		{
			long n;
			return long.TryParse(s, out n) ? n : 0;
		}
	}
}
