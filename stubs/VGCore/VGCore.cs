// Stand-in for CorelDRAW X7's VGCore type library, so that CorelManager compiles. CorelDRAW is a host
// program and is not rebuilt: these are only the types and members CorelManager calls, and nothing
// here implements them.
using System.Collections.Generic;

namespace VGCore
{
    public interface Application
    {
        bool Visible { get; set; }
        Document OpenDocument(string fileName);
        Document CreateDocument();
        void Quit();
    }

    public interface Document
    {
        Pages Pages { get; }
        void AddPagesEx(int pageCount, int width, int height);
        void AddPages(int pageCount);
        void SaveAs(string fileName);
    }

    public interface Pages
    {
        Page this[int index] { get; }
    }

    public interface Page
    {
        Layers Layers { get; }
    }

    public interface Layers
    {
        Layer this[string name] { get; }
    }

    public interface Layer
    {
        Shapes Shapes { get; }
    }

    public interface Shapes
    {
        int Count { get; }
        Shape this[int index] { get; }
    }

    public interface Shape
    {
        cdrShapeType Type { get; }
        Text Text { get; }
    }

    public interface Text
    {
        // The COM property takes the frame as a parameter; C# declares that as a read-only map.
        IReadOnlyDictionary<cdrTextFrames, string> Contents { get; }
        // The arguments after the two texts are passed on as CorelManager gives them.
        void Replace(string oldText, string newText, bool option1, int option2, bool option3, bool option4, cdrTextIndexingType indexingType);
    }

    public enum cdrShapeType { cdrTextShape }

    public enum cdrTextFrames { cdrParagraphFrame }

    public enum cdrTextIndexingType { cdrOnlyVisibleCharacters }
}
