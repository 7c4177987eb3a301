/*
 * Keeps undo and redo stacks of commands and tells an observer about every change. AddCommand runs
 * the command first and records it only if it succeeds. It caps the undo history and clears the
 * redo stack, because a new command ends any redo path. Undo and Redo move commands between the
 * two stacks one level at a time. A command whose Undo or Redo fails stays where it is.
 */
using System.Collections.Generic;
using System.Linq;
using Base.BaseInterface;

namespace Business.Command
{
    public class CommandManager
    {
        /// <summary>
        /// This is never null: the constructor puts a placeholder observer in its place when none
        /// is given.
        /// </summary>
        private ICommandObserver m_commandObserver;
        /// <summary>
        /// undo缓冲区
        /// </summary>
        private List<ICommand> m_undoCommands = new List<ICommand>();
        /// <summary>
        /// redo缓冲区
        /// </summary>
        private List<ICommand> m_redoCommands = new List<ICommand>();
        public CommandManager(ICommandObserver commanObserver)
        {
            //如果命令观察者是空的，则生成一个假的观察者
            if (commanObserver == null)
            {
                m_commandObserver = new InvaidCommandObserver();
            }
            else
            {
                m_commandObserver = commanObserver;
            }
        }
        /// <summary>
        /// 添加命令
        /// </summary>
        /// <param name="command"></param>
        public bool AddCommand(ICommand command)
        {
            // The command runs before anything is recorded, so a failed command leaves both stacks
            // as they were.
            bool ret = command.Redo();
            if (!ret)
            {
                return false;
            }
            // The check is made before adding, so the history can grow to 21: at 20 nothing is
            // removed and the add makes 21; at 21 the oldest is dropped and the add makes 21
            // again.
            if (m_undoCommands.Count > 20)
            {
                m_undoCommands.RemoveAt(0);
            }
            m_undoCommands.Add(command);

            // Any new command throws away the redo stack.
            if (m_redoCommands.Count > 0)
            {
                m_redoCommands.Clear();
            }
            m_commandObserver.ExecuteComplete(command);
            return true;
        }


        /// <summary>
        /// undo
        /// </summary>
        public void Undo(int levels = 1)
        {
            // Once a stack is empty, the remaining levels do nothing. If a command's Undo fails,
            // it stays on top and is tried again on the next level.
            for (int i = 0; i < levels; i++)
            {
                if (m_undoCommands.Count != 0)
                {
                    ICommand command = m_undoCommands.Last();
                    if (command.Undo())
                    {
                        m_undoCommands.RemoveAt(m_undoCommands.Count - 1);                   
                        m_redoCommands.Add(command);
                        m_commandObserver.UndoComplete(command);
                    }
                }
            }
        }

        /// <summary>
        /// redo
        /// </summary>
        public void Redo(int levels = 1)
        {
            for (int i = 0; i < levels; i++)
            {
                if (m_redoCommands.Count != 0)
                {
                    ICommand command = m_redoCommands.Last();
                    // Redo is the mirror of Undo, and the observer hears about it through
                    // ExecuteComplete just as it does for a new command.
                    if (command.Redo())
                    {
                        m_redoCommands.RemoveAt(m_redoCommands.Count - 1);                    
                        m_undoCommands.Add(command);
                        m_commandObserver.ExecuteComplete(command);
                    }
                }
            }
        }

        public int UndoCount
        {
            get
            {
                return m_undoCommands.Count;
            }
        }

        public int RedoCount
        {
            get
            {
                return m_redoCommands.Count;
            }
        }

        /// <summary>
        /// Both stacks are cleared without telling the observer.
        /// </summary>
        public void ClearCommand()
        {
            m_redoCommands.Clear();
            m_undoCommands.Clear();
        }
    }
}
