// Stand-in for the Facebook SDK's FBResult: the text of an answer and its error (null when it succeeded).
namespace Facebook {
	public class FBResult {
		public FBResult (string text, string error = null) {
			Text = text;
			Error = error;
		}

		public string Text { get; private set; }
		public string Error { get; private set; }
	}
}
