/*
 * Keeps the extended message boxes by name. Creating a name that is already held hands back the
 * existing box with its earlier settings; callers that want a fresh box delete the name first.
 */
using System.Collections.Generic;

namespace Tools.MsgBoxLib
{
    public static class MessageBoxExManager
    {
        private static readonly Dictionary<string, MessageBoxExtended> m_boxes = new Dictionary<string, MessageBoxExtended>();

        public static MessageBoxExtended CreateMessageBox(string name)
        {
            MessageBoxExtended box = GetMessageBox(name);
            if (box == null)
            {
                box = new MessageBoxExtended();
                m_boxes[name] = box;
            }
            return box;
        }

        /// <summary>
        /// Returns the box held under the name, or null when there is none.
        /// </summary>
        public static MessageBoxExtended GetMessageBox(string name)
        {
            MessageBoxExtended box;
            return m_boxes.TryGetValue(name, out box) ? box : null;
        }

        public static void DeleteMessageBox(string name)
        {
            m_boxes.Remove(name);
        }
    }
}
