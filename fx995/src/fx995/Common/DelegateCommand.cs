/*
 * Adapts an action and an optional predicate to ICommand; CanExecute and Execute just pass the
 * parameter on to them.
 */
using System;
using System.Windows.Input;

namespace fx995.Common
{
	public class DelegateCommand : ICommand
	{
		private readonly Action<object> execute;
		private readonly Func<object, bool> canExecute;

		public event EventHandler CanExecuteChanged;

		/// <summary>
		/// Chains to the two-argument constructor with a predicate that always returns true, so the
		/// null check on execute still runs.
		/// </summary>
		public DelegateCommand(Action<object> execute)
			: this(execute, AlwayCanExecute)
		{
		}

		public DelegateCommand(Action<object> execute, Func<object, bool> canExecute)
		{
			if (execute == null)
			{
				throw new ArgumentNullException("execute");
			}
			if (canExecute == null)
			{
				throw new ArgumentNullException("canExecute");
			}

			this.execute = execute;
			this.canExecute = canExecute;
		}

		static bool AlwayCanExecute(object parameter)
		{
			return true;
		}

		public bool CanExecute(object parameter)
		{
			return canExecute(parameter);
		}

		public void Execute(object parameter)
		{
			execute(parameter);
		}
	}
}
