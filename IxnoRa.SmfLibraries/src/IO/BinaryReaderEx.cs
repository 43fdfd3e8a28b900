/*
 * Extends BinaryReader with the reads a Standard MIDI File needs: big-endian integers,
 * variable-length quantities and fixed-length Latin-1 strings. Both constructors wrap the given
 * stream in NoCloseStream before passing it to BinaryReader. Multi-byte reads take BinaryReader's
 * result and reverse the bytes on little-endian hosts, and the other reads work on raw bytes.
 */
using System;
using System.IO;
using System.Text;

namespace IxnoRa.SmfLibraries.IO
{
    /// <summary>
    /// プリミティブデータ型を特定の符号化形式を使用してバイナリストリームから読み取る機能を提供します。
    /// </summary>
    public class BinaryReaderEx : BinaryReader
    {
        /// <summary>
        /// ISO-8859-1符号化形式を表します。このフィールドは読み込み専用です。
        /// </summary>
        public static readonly Encoding Latin1 = Encoding.GetEncoding("ISO-8859-1");

        /// <summary>
        /// 指定したストリーム上で<see cref="BinaryReaderEx"/>クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="baseStream">読み込み対象のストリームを表す<see cref="Stream"/>を指定します。</param>
        public BinaryReaderEx(Stream baseStream)
            : base(new NoCloseStream(baseStream))
        {
        }

        /// <summary>
        /// 指定したストリーム上で<see cref="BinaryReaderEx"/>クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="baseStream">読み込み対象のストリームを表す<see cref="Stream"/>を指定します。</param>
        /// <param name="encoding">使用する符号化形式を表す<see cref="Encoding"/>を指定します。</param>
        public BinaryReaderEx(Stream baseStream, Encoding encoding)
            : base(new NoCloseStream(baseStream), encoding)
        {
        }

        /// <summary>
        /// 7ビットにエンコードされた符号付き32ビット整数を、エンディアンを無視して読み取ります。
        /// </summary>
        /// <returns>読み取られた7ビットの符号付き32ビット整数。</returns>
        public int Read7BitEncodedBigEndianInt()
        {
            // Decodes a variable-length quantity. Each byte adds its low seven bits, most
            // significant group first, and a set top bit means another byte follows. Example: 0x81
            // 0x48 gives 1, then (1 << 7) | 0x48 = 200.
            int value = 0;
            byte b;
            // There is no limit on the byte count: after five bytes, earlier bits shift out of the
            // int. ReadByte throws EndOfStreamException if the stream ends mid-value.
            do
            {
                b = ReadByte();
                value <<= 7;
                value |= b & 0x7F;
            } while ((b & 0x80) != 0);
            return value;
        }

        /// <summary>
        /// 2バイトの符号付き整数をエンディアンを無視して読み取り、ストリームの現在位置を2バイト進めます。
        /// </summary>
        /// <returns>読み取られた2バイトの符号付き整数。</returns>
        public Int16 ReadBigEndianInt16()
        {
            var value = ReadInt16();

            // LittleEndian以外のアーキテクチャでは値を変換しない
            if (!BitConverter.IsLittleEndian) return value;

            // On little-endian hosts the two bytes are swapped, e.g. file bytes 0x01 0x02 read as
            // 0x0201 and are returned as 0x0102, which is 258.
            var data = BitConverter.GetBytes(value);
            Array.Reverse(data);
            return BitConverter.ToInt16(data, 0);
        }

        /// <summary>
        /// 4バイトの符号付き整数をエンディアンを無視して読み取り、ストリームの現在位置を4バイト進めます。
        /// </summary>
        /// <returns>読み取られた4バイトの符号付き整数。</returns>
        public Int32 ReadBigEndianInt32()
        {
            var value = ReadInt32();

            // LittleEndian以外のアーキテクチャでは値を変換しない
            if (!BitConverter.IsLittleEndian) return value;

            // The same byte reversal applies to four bytes, so the file bytes 00 00 00 06 give 6.
            var data = BitConverter.GetBytes(value);
            Array.Reverse(data);
            return BitConverter.ToInt32(data, 0);
        }

        /// <summary>
        /// 8バイトの符号付き整数をエンディアンを無視して読み取り、ストリームの現在位置を8バイト進めます。
        /// </summary>
        /// <returns>読み取られた8バイトの符号付き整数。</returns>
        public Int64 ReadBigEndianInt64()
        {
            var value = ReadInt64();

            // LittleEndian以外のアーキテクチャでは値を変換しない
            if (!BitConverter.IsLittleEndian) return value;

            // Eight bytes are reversed in the same way. A file value with the top bit set comes
            // back negative because the type is signed.
            var data = BitConverter.GetBytes(value);
            Array.Reverse(data);
            return BitConverter.ToInt64(data, 0);
        }

        /// <summary>
        /// ストリームから指定したバイト数を読み取り、ISO-8859-1符号化形式の文字列として返します。
        /// </summary>
        /// <param name="count">読み取るバイト数を指定します。</param>
        /// <returns>読み取られた文字列。</returns>
        /// <exception cref="EndOfStreamException">指定したバイト数を読み取る前にストリームの終端に達しました。</exception>
        public string ReadStringAsLatin1(int count)
        {
            // ReadBytes returns fewer bytes at end of stream instead of throwing, so the length
            // comparison turns a short read into EndOfStreamException.
            var data = ReadBytes(count);
            if (data.Length != count)
                throw new EndOfStreamException();

            // Latin-1 maps each byte to exactly one character, so the string has count characters
            // and compares byte-for-byte with ASCII tags such as MTrk.
            return Latin1.GetString(data);
        }
    }
}
