// Stand-in for the ArabicSupport plugin's ArabicFixer: shapes Arabic letters into presentation forms and reverses them for left-to-right display.
using System.Collections.Generic;
using System.Text;

namespace ArabicSupport {
	public static class ArabicFixer {
		const char Lam = '\u0644';
		const char Tatweel = '\u0640';

		public static string Fix (string text, bool showTashkeel, bool useHinduNumbers) {
			if (string.IsNullOrEmpty(text)) {
				return text;
			}
			string[] lines = text.Split('\n');
			for (int i = 0; i < lines.Length; i++) {
				lines[i] = FixLine(lines[i], showTashkeel, useHinduNumbers);
			}
			return string.Join("\n", lines);
		}

		static string FixLine (string line, bool showTashkeel, bool useHinduNumbers) {
			if (useHinduNumbers) {
				StringBuilder digits = new StringBuilder(line.Length);
				foreach (char c in line) {
					digits.Append(c >= '0' && c <= '9' ? (char)('\u0660' + (c - '0')) : c);
				}
				line = digits.ToString();
			}
			bool hasArabic = false;
			foreach (char c in line) {
				if (IsArabicLetter(c)) {
					hasArabic = true;
					break;
				}
			}
			if (!hasArabic) {
				return line;
			}
			return Reverse(Shape(line, showTashkeel));
		}

		// Letters in logical order to presentation forms, still in logical order.
		static string Shape (string line, bool showTashkeel) {
			StringBuilder shaped = new StringBuilder(line.Length);
			for (int i = 0; i < line.Length; i++) {
				char c = line[i];
				if (IsTashkeel(c)) {
					if (showTashkeel) {
						shaped.Append(c);
					}
					continue;
				}
				if (!IsArabicLetter(c)) {
					shaped.Append(c);
					continue;
				}
				int prev = Neighbour(line, i, -1);
				bool joinsPrev = prev >= 0 && JoinsToNext(line[prev]) && JoinsToPrevious(c);
				int next = Neighbour(line, i, 1);
				if (c == Lam && next >= 0 && LamAlef(line[next]) != 0) {
					char ligature = LamAlef(line[next]);
					shaped.Append(joinsPrev ? (char)(ligature + 1) : ligature);
					for (int j = i + 1; j < next; j++) {
						if (showTashkeel) {
							shaped.Append(line[j]);
						}
					}
					i = next;
					continue;
				}
				bool joinsNext = next >= 0 && JoinsToNext(c) && JoinsToPrevious(line[next]);
				shaped.Append(Form(c, joinsPrev, joinsNext));
			}
			return shaped.ToString();
		}

		// Reverses the line for left-to-right display. A run of Latin letters and digits (with the spaces and
		// signs between them) keeps its own order, as the bidi algorithm gives it.
		static string Reverse (string line) {
			List<string> pieces = new List<string>();
			int i = 0;
			while (i < line.Length) {
				if (IsLeftToRight(line[i])) {
					int end = i;
					for (int j = i + 1; j < line.Length && !IsRightToLeft(line[j]); j++) {
						if (IsLeftToRight(line[j])) {
							end = j;
						}
					}
					pieces.Add(line.Substring(i, end + 1 - i));
					i = end + 1;
				} else {
					pieces.Add(Mirror(line[i]).ToString());
					i++;
				}
			}
			pieces.Reverse();
			return string.Concat(pieces);
		}

		static int Neighbour (string line, int i, int step) {
			for (int j = i + step; j >= 0 && j < line.Length; j += step) {
				if (!IsTashkeel(line[j])) {
					return j;
				}
			}
			return -1;
		}

		static bool IsArabicLetter (char c) {
			return c >= '\u0621' && c <= '\u064A';
		}

		static bool IsTashkeel (char c) {
			return (c >= '\u064B' && c <= '\u0652') || c == '\u0670';
		}

		static bool IsLeftToRight (char c) {
			if (c >= '\u0600' && c <= '\u06FF') {
				return c >= '\u0660' && c <= '\u0669';
			}
			if (c >= '\uFB50' && c <= '\uFEFF') {
				return false;
			}
			return char.IsLetterOrDigit(c);
		}

		static bool IsRightToLeft (char c) {
			return ((c >= '\u0600' && c <= '\u06FF') || (c >= '\uFB50' && c <= '\uFEFF')) && !IsLeftToRight(c);
		}

		static char Mirror (char c) {
			switch (c) {
				case '(': return ')';
				case ')': return '(';
				case '[': return ']';
				case ']': return '[';
				case '{': return '}';
				case '}': return '{';
				case '<': return '>';
				case '>': return '<';
				default: return c;
			}
		}

		// Joining type R (joins only the letter before it) or D (both sides); hamza (U) joins neither.
		// Alef maksura is D in Unicode, but Presentation Forms-B give it only isolated and final forms.
		static bool JoinsToPrevious (char c) {
			return c == Tatweel || (IsArabicLetter(c) && c != '\u0621' && FormCount(c) > 1);
		}

		static bool JoinsToNext (char c) {
			return c == Tatweel || (IsArabicLetter(c) && FormCount(c) == 4);
		}

		static char LamAlef (char c) {
			switch (c) {
				case '\u0622': return '\uFEF5';
				case '\u0623': return '\uFEF7';
				case '\u0625': return '\uFEF9';
				case '\u0627': return '\uFEFB';
				default: return (char)0;
			}
		}

		// Number of forms in Presentation Forms-B: 1 isolated; 2 isolated, final; 4 isolated, final, initial, medial. 0: none there.
		static int FormCount (char c) {
			switch (c) {
				case '\u0621':
					return 1;
				case '\u0622': case '\u0623': case '\u0624': case '\u0625': case '\u0627': case '\u0629':
				case '\u062F': case '\u0630': case '\u0631': case '\u0632': case '\u0648': case '\u0649':
					return 2;
				default:
					return (c >= '\u063B' && c <= '\u0640') ? 0 : 4;
			}
		}

		// First (isolated) form of the letter; the letters' forms follow each other in the block in letter order.
		static int IsolatedForm (char c) {
			int code = 0xFE80;
			for (char letter = '\u0621'; letter < c; letter++) {
				code += FormCount(letter);
			}
			return code;
		}

		static char Form (char c, bool joinsPrev, bool joinsNext) {
			int count = FormCount(c);
			if (count == 0) {
				return c;
			}
			int form = IsolatedForm(c);
			if (joinsPrev && joinsNext && count == 4) {
				return (char)(form + 3);
			}
			if (joinsNext && count == 4) {
				return (char)(form + 2);
			}
			if (joinsPrev && count >= 2) {
				return (char)(form + 1);
			}
			return (char)form;
		}
	}
}
