/*
 * Generates a random four-digit code and saves it in Session["CheckCodeKF"] for later comparison.
 * It then streams the code as a 24-bit BMP, which Draw builds by hand from the glyph table, with
 * each glyph cell enlarged to Scale by Scale pixels.
 */
using System;
using System.IO;

namespace CRMSYS.Handlers
{
    /// <summary>
    /// 验证码：随机4位数字，存入Session["CheckCodeKF"]，以BMP图片返回
    /// </summary>
    public class CheckCode : System.Web.UI.Page
    {
        //5x7点阵数字字形
        private static readonly string[] Digits = {
            "01110100011001110101110011000101110", "00100011000010000100001000010001110",
            "01110100010000100010001000100011111", "11111000100010000010000011000101110",
            "00010001100101010010111110001000010", "11111100001111000001000011000101110",
            "00110010001000011110100011000101110", "11111000010001000100010000100001000",
            "01110100011000101110100011000101110", "01110100011000101111000010001001100" };
        private const int Scale = 4;

        protected void Page_Load(object sender, EventArgs e)
        {
            Random rnd = new Random();
            string code = "";
            for (int i = 0; i < 4; i++)
            {
                code += rnd.Next(10).ToString();
            }
            Session["CheckCodeKF"] = code;
            Response.Clear();
            Response.ContentType = "image/bmp";
            Response.BinaryWrite(Draw(code));
            Response.End();
        }

        private static byte[] Draw(string code)
        {
            // With four digits and Scale 4, the width is (4*6+1)*4 = 100, the height is 36 and the
            // stride is 300 bytes, which is already a multiple of four.
            int w = (code.Length * 6 + 1) * Scale, h = 9 * Scale, stride = (w * 3 + 3) / 4 * 4;
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            // 54 bytes of headers come before the pixels. The positive height makes rows stored
            // bottom-up, which is why y runs downward.
            bw.Write((byte)'B'); bw.Write((byte)'M'); bw.Write(54 + stride * h); bw.Write(0); bw.Write(54);
            bw.Write(40); bw.Write(w); bw.Write(h); bw.Write((short)1); bw.Write((short)24);
            bw.Write(0); bw.Write(stride * h); bw.Write(0); bw.Write(0); bw.Write(0); bw.Write(0);
            for (int y = h - 1; y >= 0; y--)
            {
                byte[] row = new byte[stride];
                for (int x = 0; x < w; x++)
                {
                    // There is one blank cell of margin, then six cells per digit: five glyph
                    // columns and a gap. cx >= 0 is tested separately because -1 / 6 is 0 in C#.
                    int cx = x / Scale - 1, cy = y / Scale - 1, n = cx / 6, gx = cx % 6;
                    bool on = cx >= 0 && cy >= 0 && cy < 7 && n < code.Length && gx < 5 && Digits[code[n] - '0'][cy * 5 + gx] == '1';
                    row[x * 3] = row[x * 3 + 1] = row[x * 3 + 2] = on ? (byte)0 : (byte)255;
                }
                bw.Write(row);
            }
            return ms.ToArray();
        }
    }
}
