// Stand-in for the UtilityLibrary wizard control, which no package registry serves. Written from FrmMain's calls:
// it shows one page of Pages at a time with Back, Next, Finish, Cancel and Help buttons.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace UtilityLibrary.Wizards
{
    public class WizardForm : UserControl
    {
        /// <summary>
        /// the buttons that are enabled
        /// </summary>
        [Flags]
        public enum TWizardsButtons
        {
            None = 0,
            Previous = 1,
            Next = 2,
            Finish = 4,
            Cancel = 8,
            Help = 16
        }

        public delegate void WizardNextEventHandler(object sender, EventNextArgs e);
        public delegate void WizardCancelEventHandler(object sender, EventWizardCancelArgs e);

        public class EventNextArgs : EventArgs
        {
            /// <summary>
            /// index of the page shown next
            /// </summary>
            public int Step { get; set; }
        }

        public class EventWizardCancelArgs : EventArgs
        {
        }

        public event WizardNextEventHandler Next;
        public event WizardNextEventHandler Finish;
        public event WizardCancelEventHandler Cancel;
        public event EventHandler Help;
        public event EventHandler WizardClosed;

        private readonly List<WizardPageBase> pages = new List<WizardPageBase>();
        private readonly Stack<int> history = new Stack<int>();
        private readonly Panel pagePanel = new Panel();
        private readonly FlowLayoutPanel buttonBar = new FlowLayoutPanel();
        private readonly Button buttonBack, buttonNext, buttonFinish, buttonCancel, buttonHelp;
        private int pageIndex;
        private TWizardsButtons wizardButtons = TWizardsButtons.Previous | TWizardsButtons.Next | TWizardsButtons.Finish | TWizardsButtons.Cancel | TWizardsButtons.Help;

        public WizardForm()
        {
            pagePanel.Dock = DockStyle.Fill;
            buttonBar.Dock = DockStyle.Bottom;
            buttonBar.Height = 36;
            buttonBar.FlowDirection = FlowDirection.RightToLeft;
            buttonCancel = AddButton("Cancel", OnCancel);
            buttonFinish = AddButton("Finish", OnFinish);
            buttonNext = AddButton("Next >", OnNext);
            buttonBack = AddButton("< Back", OnBack);
            buttonHelp = AddButton("Help", OnHelp);
            Controls.Add(pagePanel);
            Controls.Add(buttonBar);
        }

        public List<WizardPageBase> Pages
        {
            get { return pages; }
        }

        public bool ShowCancelConfirm { get; set; } = true;

        public bool CancelCalled { get; set; }

        public int PageIndex
        {
            get { return pageIndex; }
            set
            {
                pageIndex = value;
                ShowPage(value);
            }
        }

        public TWizardsButtons WizardButtons
        {
            get { return wizardButtons; }
            set
            {
                wizardButtons = value;
                UpdateButtons();
            }
        }

        /// <summary>
        /// show the page at index step
        /// </summary>
        public void StepNext(int step)
        {
            history.Push(pageIndex);
            ShowPage(step);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ShowPage(pageIndex);
        }

        private Button AddButton(string text, EventHandler click)
        {
            Button button = new Button();
            button.Text = text;
            button.Click += click;
            buttonBar.Controls.Add(button);
            return button;
        }

        private WizardPageBase CurrentPage
        {
            get { return pageIndex < pages.Count ? pages[pageIndex] : null; }
        }

        private void ShowPage(int index)
        {
            if (index < 0 || index >= pages.Count)
                return;
            pageIndex = index;
            pages[index].Dock = DockStyle.Fill;
            pagePanel.Controls.Clear();
            pagePanel.Controls.Add(pages[index]);
            UpdateButtons();
        }

        private void UpdateButtons()
        {
            WizardFinalPage finalPage = CurrentPage as WizardFinalPage;
            bool finishPage = finalPage != null && finalPage.FinishPage;
            buttonBack.Enabled = (wizardButtons & TWizardsButtons.Previous) != 0 && history.Count > 0;
            buttonNext.Visible = !finishPage;
            buttonNext.Enabled = (wizardButtons & TWizardsButtons.Next) != 0;
            buttonFinish.Visible = finishPage;
            buttonFinish.Enabled = (wizardButtons & TWizardsButtons.Finish) != 0;
            buttonCancel.Enabled = (wizardButtons & TWizardsButtons.Cancel) != 0;
            buttonHelp.Visible = CurrentPage != null && CurrentPage.HelpAvailable;
            buttonHelp.Enabled = (wizardButtons & TWizardsButtons.Help) != 0;
        }

        private void OnBack(object sender, EventArgs e)
        {
            ShowPage(history.Pop());
        }

        private void OnNext(object sender, EventArgs e)
        {
            EventNextArgs args = new EventNextArgs();
            args.Step = pageIndex + 1;
            if (Next != null)
                Next(CurrentPage, args);
            StepNext(args.Step);
        }

        private void OnFinish(object sender, EventArgs e)
        {
            EventNextArgs args = new EventNextArgs();
            args.Step = pageIndex;
            if (Finish != null)
                Finish(CurrentPage, args);
        }

        private void OnCancel(object sender, EventArgs e)
        {
            if (ShowCancelConfirm && MessageBox.Show("Do you want to cancel?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            if (Cancel != null)
                Cancel(CurrentPage, new EventWizardCancelArgs());
            CancelCalled = true;
            if (WizardClosed != null)
                WizardClosed(this, EventArgs.Empty);
        }

        private void OnHelp(object sender, EventArgs e)
        {
            if (Help != null)
                Help(this, EventArgs.Empty);
        }
    }
}
