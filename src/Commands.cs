/*
 * Wraps delegates as WPF ICommand objects. Execute forwards to the given action and CanExecute
 * asks the optional predicate. CanExecuteChanged passes its subscribers on to
 * CommandManager.RequerySuggested, so WPF re-asks CanExecute on its own requery cycle instead of
 * the command raising the event.
 */
using System;
using System.Windows.Input;

namespace ZakazMidador
{
    /// <summary>
    /// A command that runs an action; without a can-execute it is always enabled.
    /// </summary>
    public class ActionCommand : ICommand
    {
        private readonly Action<object> execute;
        private readonly Func<object, bool> canExecute;

        public ActionCommand(Action<object> execute, Func<object, bool> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            // CommandManager keeps only weak references to RequerySuggested handlers, so a handler
            // added here stays subscribed only while something else holds it.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter) => canExecute == null || canExecute(parameter);

        public void Execute(object parameter) => execute(parameter);
    }

    /// <summary>
    /// These subclasses add no behaviour of their own. Only DeleteCommand passes a predicate, so
    /// all the others are always enabled.
    /// </summary>
    public class ClearCommand : ActionCommand { public ClearCommand(Action<object> execute) : base(execute) { } }

    public class RequeryCommand : ActionCommand { public RequeryCommand(Action<object> execute) : base(execute) { } }

    public class PostCommand : ActionCommand { public PostCommand(Action<object> execute) : base(execute) { } }

    public class PostArchiveCommand : ActionCommand { public PostArchiveCommand(Action<object> execute) : base(execute) { } }

    public class ArchiveCommand : ActionCommand { public ArchiveCommand(Action<object> execute) : base(execute) { } }

    public class LoadImageCommand : ActionCommand { public LoadImageCommand(Action<object> execute) : base(execute) { } }

    public class DeleteCommand : ActionCommand
    {
        public DeleteCommand(Action<object> execute, Func<object, bool> canExecute) : base(execute, canExecute) { }
    }
}
