/*
 * Copies the path into a draft once the base operation invokes OnLocked, and reports that copy's
 * result as the operation's success.
 */
namespace Seagull.Librarian
{
	internal class SaveDraftOperation : RepositoryClientOperation
	{
		private bool _saved = false;

		public SaveDraftOperation(RepositoryClientSupport support, string path) : base(support, path, true, false)
		{
		}

		protected override void OnLocked()
		{
			this._saved = this._support.CopyToDraft(this._path, this.FileRepository);
		}

		protected override bool GetSuccess()
		{
			// Stays false if OnLocked never ran or the copy failed.
			return this._saved;
		}
	}
}
