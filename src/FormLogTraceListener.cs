/*
 * Sends trace output to a Windows Forms text box, appending each string as written and adding a
 * newline for WriteLine; it runs on the calling thread, which must own the text box.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace RENBEMEX.Common
{
	/// <summary>
	/// This class acts as a Trace Listener object which can be used within the 
	/// system.
	/// </summary>
	public class FormLogTraceListener : TraceListener
	{
		TextBox m_LogBox;
		public TextBox LogBox
		{
			get{return m_LogBox;}
			set{m_LogBox = value;}
		}
		
		public FormLogTraceListener(TextBox logBox)
		{
			m_LogBox = logBox;
		}

		public override void Write(string sLog) 
		{
			m_LogBox.AppendText(sLog);
		}
		public override void WriteLine(string sLog) 
		{
			m_LogBox.AppendText(sLog + Environment.NewLine) ;
		}	
	}
}
