/*
 * Parses a compact text spec of an army into timing values and a list of named unit nodes with
 * counts. NLArmy's constructor first peels off an optional header before ':' that holds d= and t=
 * entries. It then splits the rest on ';' into entries, scales each entry's count through
 * RandonCount, and shares it among the '+'-joined names. Each name becomes an NLArmyNode, which
 * splits an optional '@' location off itself. All splitting goes through NLSpliter, which tries
 * its separators in order and keeps only the first two segments.
 */
using System;
using System.Collections.Generic;

//////////////////////////////////////////////////////////////
namespace SELSATIX.Army
{
	//////////////////////////////////////////////////////////////
	[Serializable]
	public class NLArmyNode
	{
		public string Who;
		public string Where;
		public int Count = 0;
		public bool Enable = false;

		public NLArmyNode(string _node, int _count)
		{
			Enable = false;

			// "archer@gate" gives Who "archer" and Where "gate"; an '@' at the very start or end
			// fails the split, so the whole text becomes Who.
			NLSpliter d = new NLSpliter(_node, POSCHAR);
			if (d.Enable) {
				Who = d.Left;
				Where = d.Right;
			} else {
				Who = _node;
			}

			Count = _count;

			// An empty Who marks the node unusable, and NLArmy then skips it.
			Enable = !String.IsNullOrEmpty(Who);
		}

		public override string ToString()
		{
			// Output mirrors the parsed form, e.g. "archer@gate=5"; the sign and any random
			// scaling are not kept.
			if (String.IsNullOrEmpty(Where)) return string.Format("{0}={1}", Who, Count);
			else return string.Format("{0}@{1}={2}", Who, Where, Count);
		}

		public static char [] POSCHAR = new char[]{'@'};
	}

	//////////////////////////////////////////////////////////////
	[Serializable]
	public class NLArmy
	{
		public float Time = 0f;
		public float	Duration = 0f;
		public List<NLArmyNode> Nodes = new List<NLArmyNode>();

		public NLArmy(string _s)
		{
			// With "d=30;t=5:archer=10" the header is "d=30;t=5" and _s becomes "archer=10"; a
			// failed float parse leaves the field at 0.
			NLSpliter  ar = new NLSpliter(_s, CONTROLCHAR);
			if (ar.Enable) {
				string[] arr = ar.Left.Split(SECTCHAR);
				foreach (var arrItem in arr) {
					NLSpliter d = new NLSpliter(arrItem, SIGNCHAR);
					if (d.Enable) {
						switch (d.Left) {
							case "d":
								float.TryParse(d.Right, out Duration);
								break;
							case "t":
								float.TryParse(d.Right, out Time);
								break;
						}
					}

				}
				_s = ar.Right;
			}

			string[] res = _s.Split(SECTCHAR);
			foreach (var arrItem in res) {
				NLSpliter d = new NLSpliter(arrItem, SIGNCHAR);

				int count = 0;
				// An entry with no separator leaves Right null, so the parse fails and the entry
				// is skipped.
				if (int.TryParse(d.Right, out count)) {
					count = RandonCount(count, d.Sign);

					var ws = d.Left.Split('+');
					int sect = 0;
					foreach (var wsItem in ws) {
						// Each name draws its share from what remains, and only enabled nodes use
						// it up.
						sect = NLRandom.Rand(count);
						NLArmyNode node = new NLArmyNode(wsItem, sect);
						if (node.Enable) {
							Nodes.Add(node);
							count-=sect;
						}
					}

					// The undrawn remainder goes to whichever node was added last.
					if (Nodes.Count>0) {
						Nodes[Nodes.Count-1].Count += count;
					}
				}
			}
		}

		public static float COUNTRANDOM = 0.2f;

		public static int RandonCount(int _count, char _sign)
		{
			int count = _count;
			// The count is scaled by COUNTRANDOM times NLRandom.Rand() and truncated to int; '='
			// leaves it unchanged.
			switch (_sign) {
				case '>':
					count = (int)(_count*(1f+COUNTRANDOM*NLRandom.Rand()));
					break;
				case '<':
					count = (int)(_count*(1f-COUNTRANDOM*NLRandom.Rand()));
					break;
			}

			return count;
		}

		public static char[] CONTROLCHAR = new char[]{':'};
		public static char SECTCHAR = ';';
		/// <summary>
		/// NLSpliter tries '=' before '&gt;' and '&lt;'.
		/// </summary>
		public static char[] SIGNCHAR = new char[]{'=', '>', '<'};
	}

	//////////////////////////////////////////////////////////////
	[Serializable]
	public class NLSpliter
	{
		public string Left;
		public string Right;
		public char Sign = '\0';
		public bool	Enable = false;

		public NLSpliter(string _s, char[] _splite)
		{
			foreach (var item in _splite) {
				SpliteWith(_s, item);
				if (Enable) break;
			}

		}

		void SpliteWith(string _s, char _splite)
		{
			int w = _s.IndexOf(_splite);
			// The separator must be neither first nor last, so both sides are non-empty; with
			// "a=1=2" Right is only "1".
			if ((w>0) && (w<_s.Length-1)) { 
				string[] res = _s.Split(_splite);
				if (res.Length>=2) {
					Enable = true;
					Left = res[0];
					Right = res[1];
					Sign = _splite;
				}
			}
		}

	}

}
