namespace Mono.Xml {
	/// <summary>
	/// Default implementation of IContentHandler, what gets called when a something
	///  is read...
	/// </summary>
	internal class DefaultHandler : SmallXmlParser.IContentHandler 
	{
		public DefaultHandler ()
		{
		}
		/// <summary>
		/// Every callback ignores its arguments, so parsing with this handler reads the input but
		/// keeps nothing.
		/// </summary>
		public void OnStartParsing (SmallXmlParser parser) {}
		public void OnEndParsing (SmallXmlParser parser) {}
  		public void OnStartElement (string name, SmallXmlParser.IAttrList attrs) {}
		public void OnEndElement (string name) { }
		public void OnChars (string s) {}
		public void OnIgnorableWhitespace (string s) {}
		public void OnProcessingInstruction (string name, string text) {}
	}
}
