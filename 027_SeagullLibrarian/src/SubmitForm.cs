/*
 * A dialog that gathers a comment and, where a workflow applies, a new file state for one or more
 * repository paths before a check-in, add, comment edit, state change or rollback. The
 * constructors only record the paths and the mode; all real setup happens on Load. Load looks up
 * the repository for the first path, sorts check-in paths into adds and check-ins, fills the file
 * list and caption, then builds the state choices. UpdateSubmit re-checks whether Submit is
 * enabled whenever the comment or the selected state changes. The Submit click checks permissions
 * before closing with OK, after which callers read Comments, LeaveCheckedOut and
 * SelectedFileState.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Seagull.Librarian.Core;
using Seagull.Framework.Utility;

namespace Seagull.Librarian {
	public partial class SubmitForm : Form {
		public enum SubmitMode {
			CheckIn,
			AddComment,
			EditComment,
			ChangeState,
			Rollback
		}

		/// <summary>
		/// Passed to HasPermissionToAddFiles on submit; it starts true unless a caller sets
		/// CheckEditPermission.
		/// </summary>
		private bool _checkEditPermission = true;
		private string[] _paths;
		/// <summary>
		/// True only when the first path's workflow returned at least one state; while it is true,
		/// Submit also needs a state picked.
		/// </summary>
		private bool _enableWorkflow;
		/// <summary>
		/// Runs parallel to _paths: an entry is true where the repository already has that path. It
		/// is filled only in CheckIn mode.
		/// </summary>
		private bool[] _fileExists;
		/// <summary>
		/// Set when at least one path is new; together with _checkingInFiles being true, the batch
		/// is mixed.
		/// </summary>
		private bool _addingFiles;
		private bool _checkingInFiles;
		private string _comments;
		private bool _leaveCheckedOut;
		private RepositoryClientSupport _support;
		private IFileRepository _repository;
		private VaultSettings _settings;
		private SubmitMode _submitMode;

		public SubmitForm(string path, SubmitMode mode) {
			InitializeComponent();
			_paths = new string[] { path };
			_submitMode = mode;
		}

		public SubmitForm(string[] paths, SubmitMode mode) {
			InitializeComponent();
			_paths = paths;
			_submitMode = mode;
		}

		/// <summary>
		/// Fills the new-state combo from the first path's workflow. In CheckIn and Rollback,
		/// states marked AllowedOnCheckIn are offered. In ChangeState, the offered states are those
		/// other than the current one that list it as an allowed previous state; when there is no
		/// current state, every state is offered. Every offered state must also pass
		/// HasPotentialFileStatePermission.
		/// </summary>
		private void InitializeWorkflowControls() {
			FileState currentState = null;

			if (this.ModeSupportsWorkflow) {
				IWorkflow workflow = RepositoryClientSupport.GetWorkflow(_paths[0]);

				if (workflow != null) {
					System.Collections.ObjectModel.ReadOnlyCollection<FileState> states = null;

					// A failing GetStates is handled and leaves states null, so the workflow stays
					// disabled.
					try {
						states = workflow.GetStates();
					} catch (Exception ex) {
						Support.HandleException(ex);
					}

					if (states != null && states.Count > 0) {
						_enableWorkflow = true;
						currentState = RepositoryClientSupport.GetCurrentState(_paths[0], _repository);

						bool consistentState = true;

						// Only ChangeState reaches this check, and every path must share the first
						// path's state. For example, A and B in state 3 and C with no state breaks
						// the loop, so the combo stays empty.
						if (!this.ModeSupportsAddingRevision) {
							for (int i = 1; i < _paths.Length; i++) {
								FileState otherState = RepositoryClientSupport.GetCurrentState(_paths[i], _repository);
								if (currentState == null) {
									if (otherState != null) {
										consistentState = false;
										break;
									}
								} else if (otherState != null && otherState.Id == currentState.Id) {
									continue;
								} else {
									consistentState = false;
									break;
								}
							}
						}

						if (consistentState) {
							foreach (FileState state in states) {
								if (this.ModeSupportsAddingRevision) {
									if (!state.AllowedOnCheckIn) {
										continue;
									}
								} else if (currentState != null) {
									if (state.Id == currentState.Id) {
										continue;
									}

									bool matchedState = false;
									foreach (int id in state.AllowedPreviousStates) {
										if (currentState.Id == id) {
											matchedState = true;
											break;
										}
									}

									if (!matchedState) {
										continue;
									}
								}

								if (RepositoryClientSupport.HasPotentialFileStatePermission(state)) {
									comboNewState.Items.Add(state);
								}
							}
						}
					}
				}
			}

			if (currentState == null) {
				labelStateName.Text = "<" + Properties.Resources.none + ">";
			} else {
				labelStateName.Text = currentState.Name;
			}

			// In add-revision modes the first state flagged DefaultOnCheckIn is preselected;
			// otherwise the first item is.
			if (comboNewState.Items.Count > 0) {
				if (this.ModeSupportsAddingRevision) {
					foreach (object obj in comboNewState.Items) {
						FileState state = obj as FileState;
						if (state != null && state.DefaultOnCheckIn) {
							comboNewState.SelectedItem = state;
							break;
						}
					}
				}

				if (comboNewState.SelectedItem == null) {
					comboNewState.SelectedIndex = 0;
				}
			} else if (_submitMode == SubmitMode.ChangeState) {
				comboNewState.Enabled = false;
			} else {
				tableLayoutPanel3.Visible = false;
				labelCurrentState.Height = 0;
				labelStateName.Height = 0;
				labelNewState.Height = 0;
				comboNewState.Height = 0;
			}

			// The current-state row only makes sense when changing state, so other modes zero its
			// height and hide it.
			if (_submitMode != SubmitMode.ChangeState) {
				tableLayoutPanel3.RowStyles[0].Height = 0;
				panel1.Visible = false;
				labelCurrentState.Visible = false;
				labelStateName.Visible = false;
			}
		}

		private void SubmitForm_Load(object sender, EventArgs e) {
			_settings = VaultSettings.Load();
			_repository = RepositoryClientSupport.GetRepository(_paths[0]);
			// Without a repository every step below is skipped, including the caption, the state
			// rows and UpdateSubmit.
			if (_repository == null) {
				return;
			}

			if (_submitMode == SubmitMode.CheckIn) {
				_fileExists = new bool[_paths.Length];
				for (int i = 0; i < _paths.Length; i++) {
					string path1 = _paths[i];
					bool exists = _repository.Exists(path1);
					_fileExists[i] = exists;
					if (exists) {
						if (!_checkingInFiles) {
							_checkingInFiles = true;
						}
					} else {
						if (!_addingFiles) {
							_addingFiles = true;
						}
					}
				}
			}

			bool notFirst = false;
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < _paths.Length; i++) {
				string path = _paths[i];
				if (notFirst) {
					sb.Append("\r\n");
				} else {
					notFirst = true;
				}
				// Only the text before the first '?' of each path is shown.
				string[] parts = path.Split('?');
				sb.Append(parts[0]);
				// Per-line action tags appear only in a mixed batch, e.g. "a.txt [add]" next to
				// "b.txt [check in]".
				if (_addingFiles && _checkingInFiles) {
					string action = _fileExists[i] ? Properties.Resources.checkInText : Properties.Resources.addText;
					sb.Append(" [");
					sb.Append(action);
					sb.Append("]");
				}
			}
			textBoxFile.Text = sb.ToString();
			// The box grows one font line per path up to 10 lines; with 14 paths it shows 10 lines
			// plus margins, with a vertical scrollbar.
			int lines = textBoxFile.Lines.Length;
			if (lines > 10) {
				lines = 10;
				textBoxFile.ScrollBars = ScrollBars.Vertical;
			}
			textBoxFile.Height = lines * textBoxFile.Font.Height +
				textBoxFile.Margin.Top +
				textBoxFile.Margin.Bottom;

			switch (_submitMode) {
				case SubmitMode.ChangeState:
					this.Text = Properties.Resources.changeState;
					OKButtonText = Properties.Resources.OK;
					break;
				case SubmitMode.AddComment:
					this.Text = Properties.Resources.addComment;
					OKButtonText = Properties.Resources.OK;
					break;
				case SubmitMode.EditComment:
					this.Text = Properties.Resources.editComment;
					OKButtonText = Properties.Resources.OK;
					break;
				case SubmitMode.Rollback:
					this.Text = Properties.Resources.rollbackTitle;
					OKButtonText = Properties.Resources.rollbackLabel;
					break;
				case SubmitMode.CheckIn:
					if (!_addingFiles) {
						this.Text = Properties.Resources.checkInFiles;
						OKButtonText = Properties.Resources.checkInText;
					} else if (!_checkingInFiles) {
						this.Text = Properties.Resources.addFiles;
						OKButtonText = Properties.Resources.addText;
					} else {
						// In a mixed batch the caption and button name both actions.
						this.Text = Properties.Resources.addText + " / " + Properties.Resources.checkInFiles;
						OKButtonText = Properties.Resources.addText + " / " + Properties.Resources.checkInText;
					}
					break;
			}

			if (_submitMode == SubmitMode.CheckIn) {
				checkBoxLeave.Checked = _leaveCheckedOut;
				checkBoxLeave.Text = _paths.Length > 1 ?
					Properties.Resources.leaveFilesCheckedOut :
					Properties.Resources.leaveFileCheckedOut;
			} else {
				checkBoxLeave.Height = 0;
				checkBoxLeave.Visible = false;
			}

			// Any preset comment is selected so that typing replaces it.
			textBoxComments.Text = _comments;
			textBoxComments.SelectAll();
			textBoxComments.Focus();

			// This must come after _settings and _repository are set, and before UpdateSubmit,
			// which reads _enableWorkflow.
			InitializeWorkflowControls();
			UpdateSubmit();

			this.Activate();
		}

		public string OKButtonText {
			get {
				return buttonSubmit.Text;
			}
			set {
				buttonSubmit.Text = value;
			}
		}

		private void buttonSubmit_Click(object sender, EventArgs e) {
			// Comment and checkbox are stored before the permission checks, so they are kept even
			// when a check fails and the form stays open.
			_comments = textBoxComments.Text;
			_leaveCheckedOut = checkBoxLeave.Checked;

            if (_submitMode == SubmitMode.ChangeState) {
                // A state change checks permission for both the target state and, if there is one,
                // the current state.
                FileState currentState = RepositoryClientSupport.GetCurrentState(_paths[0], _repository);
                List<FileState> states = new List<FileState>();
                states.Add(SelectedFileState);
                if (currentState != null) {
                    states.Add(currentState);
                }
                if (!RepositoryClientSupport.HasFileStatesPermission(states.ToArray(), true)) {
                    return;
                }
            } else if (_submitMode == SubmitMode.Rollback) {
                if (!RepositoryClientSupport.HasPermissionToAddFiles(SelectedFileState, _checkEditPermission)) {
                    return;
                }
			} else if (_addingFiles || _checkingInFiles) {
                if (!RepositoryClientSupport.HasPermissionToAddFiles(SelectedFileState, _checkEditPermission)) {
                    return;
                }
			}

			DialogResult = DialogResult.OK;
			Close();
		}

		public bool LeaveCheckedOut {
			get { return _leaveCheckedOut; }
			set { _leaveCheckedOut = value; }
		}

		public string Comments {
			get { return _comments; }
			set { _comments = value; }
		}

		public FileState SelectedFileState {
			// Null when the combo is empty or nothing is selected.
			get { return (comboNewState.SelectedItem as FileState); }
		}

		public bool CheckEditPermission {
			set { _checkEditPermission = value; }
		}

		private void textBoxComments_TextChanged(object sender, EventArgs e) {
			UpdateSubmit();
		}

		private bool ModeSupportsAddingRevision {
			get { return _submitMode == SubmitMode.CheckIn || _submitMode == SubmitMode.Rollback; }
		}

		private bool ModeSupportsWorkflow {
			get {
				return _submitMode == SubmitMode.ChangeState || _submitMode == SubmitMode.CheckIn || _submitMode == SubmitMode.Rollback;
			}
		}

		/// <summary>
		/// In CheckIn and Rollback, a blank comment disables Submit when settings require one. Any
		/// workflow mode with an active workflow and no selected state is also blocked. AddComment
		/// and EditComment need only a non-blank comment.
		/// </summary>
		private void UpdateSubmit() {
			if (this.ModeSupportsWorkflow) {
				bool noComment = this.ModeSupportsAddingRevision && _settings.RequireCommentOnCheckIn && !CommentEntered();
				bool noState = _enableWorkflow && SelectedFileState == null;
				buttonSubmit.Enabled = !(noComment || noState);
			} else {
				buttonSubmit.Enabled = CommentEntered();
			}
		}

		public RepositoryClientSupport RepositoryClientSupport {
			// Created on first use unless a caller supplied one.
			get { return _support ?? (_support = new RepositoryClientSupport()); }
			set { _support = value; }
		}

		private bool CommentEntered() {
			if (textBoxComments.Text == null) {
				return false;
			}

			// A comment of only whitespace counts as no comment.
			if (textBoxComments.Text.Trim() == string.Empty) {
				return false;
			}

			return true;
		}

		private void comboState_SelectedIndexChanged(object sender, EventArgs e) {
			UpdateSubmit();
		}

		private void buttonHelp_Click(object sender, EventArgs e) {
			switch (_submitMode) {
			case SubmitMode.AddComment:
				HelpUtility.ShowTopic(this, "AddingComments.html");
				break;
			case SubmitMode.EditComment:
				HelpUtility.ShowTopic(this, "EditingComments.html");
				break;
			case SubmitMode.ChangeState:
				HelpUtility.ShowTopic(this, "AssigningStates.html");
				break;
			case SubmitMode.Rollback:
				HelpUtility.ShowTopic(this, "CheckingInFiles.html");
				break;
			// Mixed batches and plain check-ins open the same topic; only a batch made entirely of
			// new files opens the adding topic.
			case SubmitMode.CheckIn:
				if (_addingFiles && !_checkingInFiles) {
					HelpUtility.ShowTopic(this, "AddingFiles.html");
				} else if (!_addingFiles && _checkingInFiles) {
					HelpUtility.ShowTopic(this, "CheckingInFiles.html");
				} else {
					HelpUtility.ShowTopic(this, "CheckingInFiles.html");
				}
				break;
			}
		}

		/// <summary>
		/// Wired up by the designer but does nothing; the checkbox value is read on Submit instead.
		/// </summary>
		private void checkBoxLeave_CheckedChanged(object sender, EventArgs e) {
		}
	}
}
