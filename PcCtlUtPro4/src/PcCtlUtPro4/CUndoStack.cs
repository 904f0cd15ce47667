/*
 * Keeps a bounded list of operations with a cursor. Entries before m_intPosition can be undone and
 * entries from it onward can be redone. Undo and Redo only move the cursor and hand back the
 * entry, and the caller applies it.
 */
using System;
using System.Collections;

namespace PcCtlUtPro4
{
    /// <summary>
    /// アンドゥ／リドゥ用の操作履歴。最大m_intCapacity件まで保持し、超えたら古いものから捨てる。
    /// 新しい操作を追加するとリドゥ可能な履歴は消える。
    /// </summary>
    public class CUndoStack : IDisposable
    {
        /// <summary>
        /// 操作履歴（古い順）
        /// </summary>
        protected ArrayList m_aryEvents;

        /// <summary>
        /// 次にリドゥする位置（これより前がアンドゥ可能）
        /// </summary>
        protected int m_intPosition;

        protected int m_intCapacity;

        public CUndoStack(int intCapacity)
        {
            m_aryEvents = new ArrayList();
            m_intPosition = 0;
            m_intCapacity = intCapacity;
        }

        public void AddEvent(object objEvent)
        {
            // Drops the redo tail. For example, with capacity 3 and entries [A,B,C] after two Undo
            // calls (position 1), adding D removes B and C and leaves [A,D] at position 2.
            m_aryEvents.RemoveRange(m_intPosition, m_aryEvents.Count - m_intPosition);
            m_aryEvents.Add(objEvent);
            // Past capacity the oldest entry is dropped; with capacity 0 the new entry is removed
            // straight away.
            if (m_aryEvents.Count > m_intCapacity)
            {
                m_aryEvents.RemoveAt(0);
            }
            m_intPosition = m_aryEvents.Count;
        }

        /// <summary>
        /// 取り消す操作を返す。なければnull
        /// </summary>
        public object Undo()
        {
            if (!CanUndo()) return null;
            m_intPosition--;
            // Returns the entry just before the cursor, which is the most recent one not yet
            // undone.
            return m_aryEvents[m_intPosition];
        }

        /// <summary>
        /// やり直す操作を返す。なければnull
        /// </summary>
        public object Redo()
        {
            if (!CanRedo()) return null;
            m_intPosition++;
            // Returns the entry the cursor has just passed, which is the same object the matching
            // Undo returned.
            return m_aryEvents[m_intPosition - 1];
        }

        public bool CanUndo()
        {
            return m_intPosition > 0;
        }

        public bool CanRedo()
        {
            return m_intPosition < m_aryEvents.Count;
        }

        public void Dispose()
        {
            m_aryEvents.Clear();
            m_intPosition = 0;
        }
    }
}
