// Stand-in for Mono's internal SmallXmlParser: only the two interfaces that DefaultHandler names.
// Nothing in the project parses with it, so there is no parser.
namespace Mono.Xml {
	internal class SmallXmlParser {
		public interface IContentHandler {
			void OnStartParsing (SmallXmlParser parser);
			void OnEndParsing (SmallXmlParser parser);
			void OnStartElement (string name, IAttrList attrs);
			void OnEndElement (string name);
			void OnProcessingInstruction (string name, string text);
			void OnChars (string text);
			void OnIgnorableWhitespace (string text);
		}
		public interface IAttrList {}
	}
}
