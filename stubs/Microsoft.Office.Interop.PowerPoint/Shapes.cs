// Stand-in for Microsoft.Office.Interop.PowerPoint.Shapes, Placeholders, Shape and
// PlaceholderFormat, read from a slide's (or notes page's) shape tree in the .pptx.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using Microsoft.Office.Core;
using D = DocumentFormat.OpenXml.Drawing;
using P = DocumentFormat.OpenXml.Presentation;

namespace Microsoft.Office.Interop.PowerPoint
{
    /// <summary>
    /// Holds a slide's shape list, built once by Read, with each shape placed by the slide, else
    /// its layout, else its master. It can only be enumerated or asked for its title and
    /// placeholders, whereas PowerPoint's Shapes also has Count, Item and methods that add shapes.
    /// </summary>
    public class Shapes : IEnumerable
    {
        internal readonly List<Shape> shapes;

        internal Shapes(List<Shape> shapes)
        {
            this.shapes = shapes;
        }

        /// <summary>The shapes of a shape tree, in z-order; their place is looked up in the layout and master when the slide does not give it.</summary>
        internal static List<Shape> Read(P.ShapeTree tree, SlideLayoutPart layout, Func<string, string> address)
        {
            List<Shape> shapes = new List<Shape>();
            foreach (OpenXmlElement e in tree.ChildElements)
            {
                OpenXmlElement txBody = null;
                if (e is P.Shape)
                    txBody = ((P.Shape)e).TextBody ?? (OpenXmlElement)new P.TextBody();
                else if (!(e is P.Picture || e is P.GraphicFrame || e is P.GroupShape || e is P.ConnectionShape))
                    continue;

                P.NonVisualDrawingProperties drawing = e.FirstChild.GetFirstChild<P.NonVisualDrawingProperties>();
                P.PlaceholderShape placeholder = Placeholder(e);
                string kind = placeholder == null ? null : placeholder.Type == null ? "obj" : placeholder.Type.InnerText;
                float[] bounds = Bounds(e);
                if (bounds == null && placeholder != null && layout != null)
                {
                    OpenXmlElement inLayout = Find(layout.SlideLayout.CommonSlideData.ShapeTree, placeholder);
                    bounds = inLayout == null ? null : Bounds(inLayout);
                    if (bounds == null && layout.SlideMasterPart != null)
                    {
                        OpenXmlElement inMaster = Find(layout.SlideMasterPart.SlideMaster.CommonSlideData.ShapeTree, inLayout == null ? placeholder : Placeholder(inLayout));
                        bounds = inMaster == null ? null : Bounds(inMaster);
                    }
                }
                // The size handed to TextBody comes from the placeholder kind alone: 44 for a
                // title, 32 for a subtitle, else 18. PowerPoint instead takes inherited sizes from
                // the layout, master and theme text styles.
                float size = kind == "title" || kind == "ctrTitle" ? 44 : kind == "subTitle" ? 32 : 18;
                shapes.Add(new Shape(drawing.Name, kind, bounds ?? new float[4], txBody == null ? null : new TextBody(txBody, size, address)));
            }
            return shapes;
        }

        private static P.PlaceholderShape Placeholder(OpenXmlElement e)
        {
            return e.FirstChild.Descendants<P.PlaceholderShape>().FirstOrDefault();
        }

        /// <summary>Left, top, width, height in points, or null when the shape does not give them.</summary>
        private static float[] Bounds(OpenXmlElement e)
        {
            D.Offset offset = e.ChildElements.Count > 1 ? e.ChildElements[1].Descendants<D.Offset>().FirstOrDefault() : null;
            D.Extents extents = e.ChildElements.Count > 1 ? e.ChildElements[1].Descendants<D.Extents>().FirstOrDefault() : null;
            if (offset == null || extents == null)
                return null;
            return new float[] { offset.X / 12700f, offset.Y / 12700f, extents.Cx / 12700f, extents.Cy / 12700f };
        }

        /// <summary>The placeholder of a layout or master that a slide's placeholder takes after: same index, else same type.</summary>
        private static OpenXmlElement Find(P.ShapeTree tree, P.PlaceholderShape placeholder)
        {
            string kind = placeholder.Type == null ? "obj" : placeholder.Type.InnerText;
            foreach (OpenXmlElement e in tree.ChildElements)
            {
                P.PlaceholderShape other = e.FirstChild == null ? null : Placeholder(e);
                if (other == null)
                    continue;
                if (placeholder.Index != null && other.Index != null
                    ? placeholder.Index.Value == other.Index.Value
                    : kind == (other.Type == null ? "obj" : other.Type.InnerText))
                    return e;
            }
            return null;
        }

        public MsoTriState HasTitle
        {
            get { return FindTitle() == null ? MsoTriState.msoFalse : MsoTriState.msoTrue; }
        }

        public Shape Title
        {
            get
            {
                Shape title = FindTitle();
                if (title == null)
                    throw new COMException("Shapes.Title : Invalid request. This slide has no title.");
                return title;
            }
        }

        public Placeholders Placeholders
        {
            // Each read builds a new list of every shape that has a placeholder kind. This
            // Placeholders can only be enumerated, unlike PowerPoint's, which also has Count and
            // Item.
            get { return new Placeholders(shapes.FindAll(s => s.kind != null)); }
        }

        private Shape FindTitle()
        {
            return shapes.Find(s => s.kind == "title" || s.kind == "ctrTitle");
        }

        public IEnumerator GetEnumerator()
        {
            return shapes.GetEnumerator();
        }
    }

    public class Placeholders : IEnumerable
    {
        private readonly List<Shape> shapes;

        internal Placeholders(List<Shape> shapes)
        {
            this.shapes = shapes;
        }

        public IEnumerator GetEnumerator()
        {
            return shapes.GetEnumerator();
        }
    }

    public class Shape
    {
        internal readonly string kind;
        internal readonly TextBody body;

        /// <param name="kind">the placeholder type as written in the file ("title", "body", ...), null if not a placeholder.</param>
        internal Shape(string name, string kind, float[] bounds, TextBody body)
        {
            Name = name;
            this.kind = kind;
            Left = bounds[0];
            Top = bounds[1];
            Width = bounds[2];
            Height = bounds[3];
            this.body = body;
        }

        public string Name { get; private set; }

        /// <summary>In points, as are Top, Width and Height.</summary>
        public float Left { get; private set; }

        public float Top { get; private set; }

        public float Width { get; private set; }

        public float Height { get; private set; }

        public MsoTriState HasTextFrame
        {
            get { return body == null ? MsoTriState.msoFalse : MsoTriState.msoTrue; }
        }

        public TextFrame TextFrame
        {
            get
            {
                if (body == null)
                    throw new COMException("Shape.TextFrame : This shape has no text frame.");
                return new TextFrame(body);
            }
        }

        public PlaceholderFormat PlaceholderFormat
        {
            get
            {
                if (kind == null)
                    throw new COMException("Shape.PlaceholderFormat : This shape is not a placeholder.");
                return new PlaceholderFormat(kind);
            }
        }
    }

    public class PlaceholderFormat
    {
        internal PlaceholderFormat(string kind)
        {
            switch (kind)
            {
                case "title": case "sldImg": Type = PpPlaceholderType.ppPlaceholderTitle; break;
                case "body": Type = PpPlaceholderType.ppPlaceholderBody; break;
                case "ctrTitle": Type = PpPlaceholderType.ppPlaceholderCenterTitle; break;
                case "subTitle": Type = PpPlaceholderType.ppPlaceholderSubtitle; break;
                case "chart": Type = PpPlaceholderType.ppPlaceholderChart; break;
                case "clipArt": Type = PpPlaceholderType.ppPlaceholderBitmap; break;
                case "media": Type = PpPlaceholderType.ppPlaceholderMediaClip; break;
                case "dgm": Type = PpPlaceholderType.ppPlaceholderOrgChart; break;
                case "tbl": Type = PpPlaceholderType.ppPlaceholderTable; break;
                case "sldNum": Type = PpPlaceholderType.ppPlaceholderSlideNumber; break;
                case "hdr": Type = PpPlaceholderType.ppPlaceholderHeader; break;
                case "ftr": Type = PpPlaceholderType.ppPlaceholderFooter; break;
                case "dt": Type = PpPlaceholderType.ppPlaceholderDate; break;
                case "pic": Type = PpPlaceholderType.ppPlaceholderPicture; break;
                default: Type = PpPlaceholderType.ppPlaceholderObject; break;
            }
        }

        public PpPlaceholderType Type { get; private set; }
    }
}
