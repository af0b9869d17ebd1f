/*
 * Runs the setup as an ordered list of workflow steps in one window. Each step is asked whether it
 * is needed. If so, its step id, content and close button behaviour are published before its task
 * is awaited. Any exception from a step switches the window to the error step and shows the
 * exception there. Closing goes through CloseWindowCommand. It asks for confirmation when the
 * current step demands it and otherwise raises ClosingRequest directly.
 */
using NLog;
using taldario.Obsidian;
using taldario.PDFCreator.Setup.GUI.Interactions;
using taldario.PDFCreator.Setup.GUI.Translations;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;
using taldario.PDFCreator.Setup.Shared.Translations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using Trigger = taldario.Obsidian.Trigger;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    public class MainWindowViewModel : TranslatableViewModelBase<MainWindowTranslation>
    {
        public Trigger.IInteractionRequest InteractionRequest { get; }
        public IEditionProperties EditionProperties { get; }
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private readonly IPDFCreatorVersionHelper _versionHelper;
        private readonly ISetupStatusProvider _setupStatusProvider;
        private readonly IErrorStep _errorStep;
        /// <summary>
        /// Materialized once in the constructor; the injected order is the order in which Run
        /// executes the steps.
        /// </summary>
        private readonly IList<IWorkflowStep> _steps;

        public string SetupVersion
        {
            get { return "PDFCreator " + EditionProperties.EditionName + " " + _versionHelper.FormatWithThreeDigits(); }
        }

        public ExitReason ExitReason
        {
            get { return _setupStatusProvider.Status.ExitReason; }
        }

        private UserControl _windowContent;

        public UserControl WindowContent
        {
            get { return _windowContent; }
            set
            {
                _windowContent = value;
                RaisePropertyChanged(nameof(WindowContent));
            }
        }

        public event EventHandler ClosingRequest;

        public AsyncCommand CloseWindowCommand { get; }

        private async Task CloseWindowExecute(object o)
        {
            // Only CloseWithWarning asks first. A No answer returns without raising
            // ClosingRequest, so the setup keeps running.
            if (CloseButtonAction == CloseButtonAction.CloseWithWarning)
            {
                var msg = new MessageInteraction(Translation.CloseAndCancel, MessageOptions.YesNo, MessageIcon.Question);
                msg = await InteractionRequest.RaiseAsync(msg);

                if (msg.Response == MessageResponse.Yes)
                {
                    Logger.Info("Setup window was closed after user query");
                    ClosingRequest(this, EventArgs.Empty);
                }
                else
                    return;
            }
            else
            {
                Logger.Info("Setup window was closed");
                ClosingRequest(o, EventArgs.Empty);
            }
        }

        public bool ShowCloseButton
        {
            // Derived from CloseButtonAction, which is why that setter raises the change notice
            // for this property.
            get { return CloseButtonAction != CloseButtonAction.Hidden; }
        }

        private CloseButtonAction _closeButtonAction;

        private CloseButtonAction CloseButtonAction
        {
            get { return _closeButtonAction; }
            // Every step change updates both the close button's visibility and the close command's
            // enabled state.
            set
            {
                _closeButtonAction = value;
                RaisePropertyChanged(nameof(ShowCloseButton));
                CloseWindowCommand.RaiseCanExecuteChanged();
            }
        }

        public MainWindowViewModel(ITranslationUpdater translationUpdater,
            IPDFCreatorVersionHelper versionHelper, IEnumerable<IWorkflowStep> workflowSteps,
            Trigger.IInteractionRequest interactionRequest, ISetupStatusProvider setupStatusProvider,
            IErrorStep errorStep, IEditionProperties editionProperties)
            : base(translationUpdater)
        {
            _versionHelper = versionHelper;
            _setupStatusProvider = setupStatusProvider;
            _errorStep = errorStep;
            _steps = workflowSteps.ToList();
            InteractionRequest = interactionRequest;

            EditionProperties = editionProperties;

            CloseWindowCommand = new AsyncCommand(CloseWindowExecute);
        }

        public async Task Run(UserInput userInput)
        {
            try
            {
                Logger.Info("Starting PDFCreator " + _versionHelper.FormatWithThreeDigits() + " setup");

                // IsStepRequired is called only when the loop reaches a step, so it sees the
                // status written by the steps before it. For example, the final and error pages
                // test whether installation succeeded only after the earlier steps have run.
                foreach (var step in _steps)
                {
                    if (step.IsStepRequired(userInput))
                    {
                        // Recorded before the step runs. Since the catch block leaves it
                        // unchanged, after a failure the status still names the step that threw.
                        _setupStatusProvider.Status.CurrentStep = step.StepId;
                        WindowContent = step.WindowContent;
                        CloseButtonAction = step.CloseButtonAction;

                        Logger.Info("Executing step: " + step.StepId.ToString());
                        // Awaiting each step keeps the steps strictly sequential. A step whose
                        // task never completes keeps the window on that step.
                        await step.ExecuteStep(userInput);
                    }
                }
            }
            catch (Exception ex)
            {
                // The error step is held separately from the list, so it can be shown whichever
                // step failed.
                WindowContent = _errorStep.WindowContent;
                CloseButtonAction = _errorStep.CloseButtonAction;

                // Only the message is logged here; the full exception is passed to the error step
                // below.
                Logger.Error("There was an exception while trying to execute the setup:" + Environment.NewLine + ex.Message);
                await _errorStep.ShowError(ex);
            }
        }
    }
}
