// Stands in for the Unity engine's UI package (UnityEngine.UI): the controls keep their values.
namespace UnityEngine.UI
{
	public class Toggle : Behaviour
	{
		public bool isOn { get; set; }
	}

	public class InputField : Behaviour
	{
		string	m_text	= "";

		public string text
		{
			get { return m_text; }
			set { m_text = value ?? ""; }
		}
	}

	public class Scrollbar : Behaviour
	{
	}
}
