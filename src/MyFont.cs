/*
 * Converts glyphs parsed from a BMFont description into Unity CharacterInfo entries and assigns
 * them to m_myFont at Start. BMGlyph holds one glyph's atlas rectangle, offsets, advance and a
 * flat kerning list.
 */
using UnityEngine;

[System.Serializable]
public class BMGlyph
{   
    public int index, x, y, width, height, offsetX, offsetY, advance, channel;
    /// <summary>
    /// 用于获取两个字符之间的字间距
    /// </summary>
    public System.Collections.Generic.List<int> kerning;

    /// <summary>
    /// kerning is stored flat as previousChar, amount, previousChar, amount, so the scan steps by
    /// two. A null list, a previousChar of 0, or a char with no entry all give 0.
    /// </summary>
    public int GetKerning(int previousChar)
    {
        if (kerning != null && previousChar != 0)
        {
            for (int i = 0, imax = kerning.Count; i < imax; i += 2)
                if (kerning[i] == previousChar) return kerning[i + 1];
        }
        return 0;
    }

    /// <summary>
    /// An existing pair is overwritten in place; otherwise a new pair is appended. Through this
    /// method each previousChar therefore appears at most once.
    /// </summary>
    public void SetKerning(int previousChar, int amount)
    {
        if (kerning == null) kerning = new System.Collections.Generic.List<int>();

        for (int i = 0; i < kerning.Count; i += 2)
        {
            if (kerning[i] == previousChar)
            {
                kerning[i + 1] = amount;
                return;
            }
        }
        kerning.Add(previousChar);
        kerning.Add(amount);
    }

    /// <summary>
    /// Clips the rectangle to the bounds. A cut on the left or top also moves x/y and the offset,
    /// so x=2, width=10 with xMin=5 becomes x=5, width=7, offsetX+3. Right and bottom use x1/y1
    /// taken before clipping.
    /// </summary>
    public void Trim(int xMin, int yMin, int xMax, int yMax)
    {
        int x1 = x + width;
        int y1 = y + height;

        if (x < xMin)
        {
            int i = xMin - x;
            x += i;
            width -= i;
            offsetX += i;
        }

        if (y < yMin)
        {
            int i = yMin - y;
            y += i;
            height -= i;
            offsetY += i;
        }

        if (x1 > xMax) width -= x1 - xMax;
        if (y1 > yMax) height -= y1 - yMax;
    }
}



public class MyFont : MonoBehaviour
{
    public Font m_myFont;
    public TextAsset m_data;
    BMFont mbFont = new BMFont();

	void Start () {
        BMFontReader.Load(mbFont, m_data.name, m_data.bytes);//借用NGUI封装的读取类
        //字符 ，Bmafont使用的；  byte[]，Bmafont的描述文件，Text形式，想要自己解析的话，把它当普通Text读就行了
        CharacterInfo[] characterInfo = new CharacterInfo[mbFont.glyphs.Count];
        for (int i = 0; i < mbFont.glyphs.Count; i++)
        {
            BMGlyph bmInfo = mbFont.glyphs[i];
            CharacterInfo info = new CharacterInfo();   //以下设置顶点信息
            //得到的字相当于ASCII码
            info.index = bmInfo.index;

            // Bmfont是以左上为原点，而Unity是以左下为原点     
            info.uv.x = (float)bmInfo.x / mbFont.texWidth;
            // BMFont rows grow downward, so v is flipped from 1 and the uv height is negative to
            // sample the glyph top to bottom.
            info.uv.y = 1 - (float)bmInfo.y / mbFont.texHeight;
            info.uv.width = (float)bmInfo.width / mbFont.texWidth;
            info.uv.height = -1 * ((float)bmInfo.height / mbFont.texHeight);

            info.vert.x = bmInfo.offsetX;
            info.vert.y = -bmInfo.offsetY;

            info.vert.width = bmInfo.width;
            info.vert.height = bmInfo.height ;
            info.width = bmInfo.advance;
            characterInfo[i] = info;
        }
        m_myFont.characterInfo = characterInfo;
    }
}
