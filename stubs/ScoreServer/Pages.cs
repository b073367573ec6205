// Stand-in for the game's web server (score, follower and death pages), written for local runs
// and tests. The four pages the scripts post to, with what is posted kept in memory:
//   addscore.php        action, name, score, shipcode  -> stores a record, answers "ok"
//   recordlandford.php  action, shipcode               -> that ship's top 10, highest first,
//                                                         one "name score" line each
//   redessociais.php    action                         -> the follower counts as "face_twit"
//   addplayerdeath.php  action, killer, time, shipcode -> stores a death, answers "ok"
// A missing field or a score/time that is not a whole number answers 400; other pages 404.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace ScoreServer
{
	public class Pages
	{
		// The records box of GUIrecordes is about ten lines high.
		public const int TopCount = 10;

		// One posted form: a score (name, score, shipcode) or a death (killer, time, shipcode).
		private class Entry
		{
			public string action;
			public string who;
			public long number;
			public string shipcode;
		}

		private readonly object gate = new object();
		private readonly List<Entry> records = new List<Entry>();
		private readonly List<Entry> deaths = new List<Entry>();
		private readonly int faceNum;
		private readonly int twitNum;

		public Pages(int face, int twit)
		{
			faceNum = face;
			twitNum = twit;
		}

		public void Answer(string page, Dictionary<string, string> fields, out int status, out string reply)
		{
			status = 200;
			if (page == "addscore.php")
				reply = Store(records, fields, "name", "score", ref status);
			else if (page == "recordlandford.php")
				reply = RecordList(fields, ref status);
			else if (page == "redessociais.php")
				reply = faceNum.ToString(CultureInfo.InvariantCulture) + "_" + twitNum.ToString(CultureInfo.InvariantCulture);
			else if (page == "addplayerdeath.php")
				reply = Store(deaths, fields, "killer", "time", ref status);
			else
			{
				status = 404;
				reply = "not found: " + page;
			}
		}

		private string Store(List<Entry> list, Dictionary<string, string> fields, string whoKey, string numberKey, ref int status)
		{
			string who, number, shipcode, action;
			long value;
			if (!fields.TryGetValue(whoKey, out who) || !fields.TryGetValue(numberKey, out number) || !fields.TryGetValue("shipcode", out shipcode))
			{
				status = 400;
				return "missing field: " + whoKey + ", " + numberKey + " and shipcode are needed";
			}
			if (!long.TryParse(number.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
			{
				status = 400;
				return numberKey + " is not a whole number";
			}
			Entry entry = new Entry();
			entry.action = fields.TryGetValue("action", out action) ? action : string.Empty;
			// One record is one line of the list, so line breaks in a name become spaces.
			entry.who = who.Replace("\r\n", " ").Replace('\r', ' ').Replace('\n', ' ');
			entry.number = value;
			entry.shipcode = shipcode.Trim();
			lock (gate)
			{
				list.Add(entry);
			}
			return "ok";
		}

		private string RecordList(Dictionary<string, string> fields, ref int status)
		{
			string shipcode;
			if (!fields.TryGetValue("shipcode", out shipcode))
			{
				status = 400;
				return "missing field: shipcode";
			}
			shipcode = shipcode.Trim();
			List<string> top;
			lock (gate)
			{
				// OrderByDescending is stable: equal scores keep the order they were posted in.
				top = records.Where(r => r.shipcode == shipcode).OrderByDescending(r => r.number).Take(TopCount)
					.Select(r => r.who + " " + r.number.ToString(CultureInfo.InvariantCulture)).ToList();
			}
			return top.Count == 0 ? "No records yet." : string.Join("\n", top);
		}
	}
}
