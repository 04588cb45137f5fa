/*
 * Starts a visible CorelDRAW instance through COM and keeps one current document on it. Open,
 * Create and the constructor that takes a path each replace that document. The page, save and text
 * methods act on the current document, so one of those has to run first. ReplaceText alone can
 * open the document itself.
 */
using System;
using VGCore;

namespace hu.lornetec.libraries.corel.x7
{
    class CorelManager
    {
        Application corelDRAW;
        public Document document;

        public CorelManager()
        {
            // The ProgID is resolved through the registry, and the instance is created over COM
            // and cast to the VGCore Application interface.
            Type type = Type.GetTypeFromProgID("CorelDRAW.Application.17");
            corelDRAW = Activator.CreateInstance(type) as Application;
            corelDRAW.Visible = true;
        }
        public CorelManager(string fileName) : this()
        {
            document = corelDRAW.OpenDocument(fileName);
        }

        public void Open(string fileName)
        {
            document = corelDRAW.OpenDocument(fileName);
        }

        public void Create()
        {
            document = corelDRAW.CreateDocument();
        }

        public void AddPagesEx(int pageCount, int Width, int Height)
        {
            document.AddPagesEx(pageCount, Width, Height);
        }

        public void AddPages(int pageCount)
        {
            document.AddPages(pageCount);
        }

        public void Save(string fileName)
        {
            document.SaveAs(fileName);
        }

        public void SaveAs(string fileName)
        {
            document.SaveAs(fileName);
        }

        public void ReplaceText(int PageId, string LayerName, string keresendo, string szoveg, string fileName = null)
        {
            if(document == null)
            {
                // fileName is read only here, when no document is open yet.
                document = corelDRAW.OpenDocument(fileName);
            }
            // Shapes are indexed from 1, so the loop runs from 1 to Count inclusive.
            for (int i = 1; i <= document.Pages[PageId].Layers[LayerName].Shapes.Count; i++)
            {
                if (document.Pages[PageId].Layers[LayerName].Shapes[i].Type == cdrShapeType.cdrTextShape)
                {
                    Console.WriteLine(document.Pages[PageId].Layers[LayerName].Shapes[i].Text.Contents[cdrTextFrames.cdrParagraphFrame]);
                    // Only an exact match of the whole paragraph text triggers the replace, so a
                    // shape holding "Ab" is skipped when keresendo is "A".
                    if (document.Pages[PageId].Layers[LayerName].Shapes[i].Text.Contents[cdrTextFrames.cdrParagraphFrame] == keresendo)
                    {
                        Console.WriteLine("Found it!");
                        document.Pages[PageId].Layers[LayerName].Shapes[i].Text.Replace(document.Pages[PageId].Layers[LayerName].Shapes[i].Text.Contents[cdrTextFrames.cdrParagraphFrame], szoveg, false, 1, false, false, cdrTextIndexingType.cdrOnlyVisibleCharacters);
                    }
                }
            }
        }

        internal void Quit()
        {
            corelDRAW.Quit();
        }
    }
}
