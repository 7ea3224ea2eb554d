using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Collections.Generic;

namespace ZE_Pdf
{
    /// <summary>
    /// A form field's box, the shape Pdf.cs reads field positions in. iTextSharp.LGPLv2.Core gives
    /// them as groups of five floats [page, llx, lly, urx, ury] instead.
    /// </summary>
    public class FieldPosition
    {
        public Rectangle position;
    }

    public static class AcroFieldsPositions
    {
        /// <summary>
        /// One FieldPosition for each widget of the field, or null when the field does not exist.
        /// </summary>
        public static List<FieldPosition> GetFieldPositionList(this AcroFields form, string name)
        {
            float[] pos = form.GetFieldPositions(name);
            if (pos == null)
                return null;
            List<FieldPosition> ret = new List<FieldPosition>();
            for (int i = 0; i + 4 < pos.Length; i += 5)
                ret.Add(new FieldPosition() { position = new Rectangle(pos[i + 1], pos[i + 2], pos[i + 3], pos[i + 4]) });
            return ret;
        }
    }
}
