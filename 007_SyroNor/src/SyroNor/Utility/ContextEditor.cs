/*
 * Gathers stateless static helpers for strings and byte arrays: splitting and joining text,
 * rewriting characters, packing bytes into characters of the nameLength table and back, escaping
 * bytes into a limited character set, and trimming, copying, comparing, concatenating and
 * bit-inverting arrays. The only shared state is the static strings. lj and lk both use nameLength
 * as their character table: lj maps characters to indices and lk maps indices to characters.
 * CopyBookmark and RemoveMemory swap rootData and filterToken in opposite directions.
 * FreeCondition feeds text through GenerateCondition(text, encoding), lq and the private
 * DetachAddin, so text becomes escaped bytes and then a string again. Splitting runs in two steps:
 * matches are recorded first, and the pieces are built from them afterwards.
 */
namespace SyroNor.Utility {
    internal class ContextEditor {
        internal const string timerInitialized = "##exception:";
        internal const char dz = (char)0x5a;
        internal const string optionsSet = "Z";
        internal const char ea = '`';
        internal const char cancelPosition = '~';
        internal const string eb = "!";
        internal const string parentLog = "~!";
        /// <summary>
        /// Set of characters that IncreaseToolbar keeps; any other character is dropped.
        /// </summary>
        internal static readonly string childManager = TextFileDictionary.GenerateCondition(12542);
        /// <summary>
        /// Character table for both lj and lk. A character's position in this string is its digit
        /// value, so changing the string changes both directions at once. The field is not
        /// readonly, so reassigning it at run time alters every later encode and decode.
        /// </summary>
        internal static string nameLength = TextFileDictionary.GenerateCondition(12674);
        /// <summary>
        /// rootData and filterToken are a pair: CopyBookmark replaces the first with the second,
        /// and RemoveMemory does the reverse. Both fields are writable.
        /// </summary>
        internal static string rootData = TextFileDictionary.GenerateCondition(12739);
        internal static string filterToken = TextFileDictionary.GenerateCondition(12742);
        /// <summary>
        /// Splits text at the first separator found by GroupInfo. Before the search, mode decides
        /// which output receives the whole text and which gets null: the default mode yields head =
        /// text, any other mode yields tail = text. A null text keeps those defaults. When the
        /// found index reaches the threshold, head becomes the part before the separator and tail
        /// the part after it. Otherwise the defaults stand.
        /// </summary>
        internal static void GenerateCondition(string text, char separator, out string head, out string tail, PluginTree mode) {
            if (mode == default(PluginTree)) {
                head = text;
                tail = null;
            } else {
                head = null;
                tail = text;
            }
            if (text == null) {
                return;
            }
            int index = GroupInfo.GenerateCondition(text, separator);
            if (index >= WindowSettings.GenerateCondition(10084)) {
                head = GroupResolver.GenerateCondition(text, WindowSettings.GenerateCondition(10088), index);
                tail = PluginProvider.GenerateCondition(text, index + WindowSettings.GenerateCondition(10092));
            }
        }
        /// <summary>
        /// Loads a bitmap from the stream that GroupEditor opens for name. The finally block
        /// releases the stream even when building the image throws. A null stream is passed to
        /// ImageQueue but is not released.
        /// </summary>
        internal static System.Drawing.Bitmap GenerateCondition(string name) {
            System.IO.Stream stream = GroupEditor
              .GenerateCondition(FileEditor.GenerateCondition(), name);
            try {
                return ImageQueue.GenerateCondition(stream);
            } finally {
                if (stream != null) {
                    DiskEventArgs.GenerateCondition(stream);
                }
            }
        }
        /// <summary>
        /// Rewrites text into a new string framed by a fixed opening piece and a fixed closing
        /// piece. Two special characters are each replaced by a fixed string. A third character
        /// marks the next character: that one is converted and appended, and the marker itself is
        /// dropped. If the marker is the last character, it produces no output. Every other
        /// character goes through DiskInfo and BookmarkAttribute.
        /// </summary>
        internal static string lg(string text) {
            // The builder's initial capacity is the text length plus a fixed margin, which
            // reserves room for the framing pieces.
            System.Text.StringBuilder builder = StubDesigner.GenerateCondition(BitmapDesigner.GenerateCondition(text) + WindowSettings.GenerateCondition(10096));
            ResourceFactory.GenerateCondition(builder, TextFileDictionary.GenerateCondition(12433));
            int index = WindowSettings.GenerateCondition(10100);
            while (index < BitmapDesigner.GenerateCondition(text)) {
                char current = ConditionAttribute.GenerateCondition(text, index);
                if (current == WindowSettings.GenerateCondition(10104)) {
                    ResourceFactory.GenerateCondition(builder, TextFileDictionary.GenerateCondition(12436));
                } else if (current == WindowSettings.GenerateCondition(10108)) {
                    ResourceFactory.GenerateCondition(builder, TextFileDictionary.GenerateCondition(39));
                } else if (current == WindowSettings.GenerateCondition(10112)) {
                    // Reads ahead only when a following character exists; the index is advanced
                    // here and again at the loop end, so the marked character is consumed.
                    if (index < BitmapDesigner.GenerateCondition(text) - WindowSettings.GenerateCondition(10116)) {
                        current = ConditionAttribute.GenerateCondition(text, index += WindowSettings.GenerateCondition(10120));
                        ResourceFactory.GenerateCondition(builder, BookmarkAttribute.GenerateCondition(DiskInfo.GenerateCondition(ref current)));
                    }
                } else {
                    ResourceFactory.GenerateCondition(builder, BookmarkAttribute.GenerateCondition(DiskInfo.GenerateCondition(ref current)));
                }
                index += WindowSettings.GenerateCondition(10124);
            }
            ResourceFactory.GenerateCondition(builder, TextFileDictionary.GenerateCondition(12441));
            return ConditionToken.GenerateCondition(builder);
        }
        /// <summary>
        /// Checks for null or a fixed length. Null returns its own constant flag; otherwise the
        /// length is compared with a fixed value. Callers use this to skip entries such as empty
        /// names and separators.
        /// </summary>
        internal static bool lh(string text) {
            return text != null
              ? BitmapDesigner.GenerateCondition(text) == WindowSettings.GenerateCondition(10128)
              : WindowSettings.GenerateCondition(10132) != 0;
        }
        /// <summary>
        /// Returns a new array of the same length holding a copy of data, so later changes to the
        /// copy leave data untouched. A null input gives null.
        /// </summary>
        internal static byte[] DetachAddin(byte[] data) {
            if (data == null) {
                return null;
            }
            var copy = TemplateDesigner.GenerateCondition((int)BuilderSerializer
                .GenerateCondition(data));
            BuilderOptions.GenerateCondition(data, copy, WindowSettings.GenerateCondition(10136));
            return copy;
        }
        /// <summary>
        /// Scans data for a non-zero byte and returns one flag on the first hit. If the scan finds
        /// none, it returns a different flag. Null has a separate constant result.
        /// </summary>
        internal static bool GenerateCondition(byte[] data) {
            if (data == null) {
                return WindowSettings.GenerateCondition(10140) != 0;
            }
            for (int index = WindowSettings.GenerateCondition(10144); index < (int)BuilderSerializer
              .GenerateCondition(data); index += WindowSettings.GenerateCondition(10152)) {
                if (data[index] != 0) {
                    return WindowSettings.GenerateCondition(10148) != 0;
                }
            }
            return WindowSettings.GenerateCondition(10156) != 0;
        }
        /// <summary>
        /// Drops trailing zero bytes. The backward loop stops at the last non-zero byte. If it runs
        /// down to the sentinel instead, meaning no non-zero byte was found, the method returns
        /// null rather than an empty array. Otherwise the leading bytes up to and including that
        /// last non-zero byte are copied into a shorter array.
        /// </summary>
        internal static byte[] EnableStream(byte[] data) {
            if (data == null) {
                return null;
            }
            int last = (int)BuilderSerializer.GenerateCondition(data) - WindowSettings.GenerateCondition(10160);
            for (; last >= WindowSettings.GenerateCondition(10168); last -= WindowSettings.GenerateCondition(10164)) {
                if (data[last] != 0) {
                    break;
                }
            }
            if (last == WindowSettings.GenerateCondition(10172)) {
                return null;
            }
            byte[] trimmed = TemplateDesigner.GenerateCondition(last + WindowSettings.GenerateCondition(10176));
            for (int index = WindowSettings.GenerateCondition(10180); index < (int)BuilderSerializer
              .GenerateCondition(trimmed); index += WindowSettings.GenerateCondition(10184)) {
                trimmed[index] = data[index];
            }
            return trimmed;
        }
        /// <summary>
        /// Packs up to a fixed number of leading bytes into one unsigned value. Each byte is
        /// shifted left by a multiple of its index, so earlier bytes land in lower bits. The total
        /// is masked and cast to SymbolHelper. Arrays shorter than the limit contribute only the
        /// bytes they have.
        /// </summary>
        internal static SymbolHelper lm(byte[] data) {
            uint value = (uint)WindowSettings.GenerateCondition(10188);
            for (int index = WindowSettings.GenerateCondition(10192); index < WindowSettings
              .GenerateCondition(10208) && index < (int)BuilderSerializer.GenerateCondition(data); index +=
              WindowSettings.GenerateCondition(10204)) {
                value |= (uint)data[index] << (WindowSettings.GenerateCondition(10196) * index & WindowSettings
                  .GenerateCondition(10200));
            }
            value &= (uint)WindowSettings.GenerateCondition(10212);
            return (SymbolHelper)(int)value;
        }
        /// <summary>
        /// Builds start information for fileName with empty arguments and applies a flag, a string
        /// setting and a window style. It then passes the result to IconScope.
        /// </summary>
        internal static void li(string fileName) {
            System.Diagnostics.ProcessStartInfo startInfo = StubFactory.GenerateCondition(fileName,
              string.Empty);
            ViewLoader.GenerateCondition(startInfo, WindowSettings.GenerateCondition(10216) != 0);
            DatabaseToken.GenerateCondition(startInfo, TextFileDictionary.GenerateCondition(12444));
            PackageHelper.GenerateCondition(startInfo, (System.Diagnostics.ProcessWindowStyle)WindowSettings
              .GenerateCondition(10220));
            IconScope.GenerateCondition(startInfo);
        }
        /// <summary>
        /// Array counterpart of lh: null gives a constant flag, and otherwise the array length is
        /// compared with a fixed value.
        /// </summary>
        internal static bool GenerateCondition(System.Array array) {
            return array != null
              ? ProjectResolver.GenerateCondition(array) == WindowSettings.GenerateCondition(10224)
              : WindowSettings.GenerateCondition(10228) != 0;
        }
        internal static string CleanView(string text) {
            return GenerateCondition(text, WindowSettings.GenerateCondition(10232) != 0);
        }
        /// <summary>
        /// Derives a Guid-shaped string from text. The text is turned into bytes, optionally
        /// transformed by StreamSet when invert is set, and loaded into a Guid that is then
        /// formatted. A selector taken from one byte modulo a constant picks a replacement, and
        /// that replacement is joined in where the separator appears. Null text, and any exception
        /// along the way (for example bytes unsuitable for the Guid), give an empty string.
        /// </summary>
        internal static string GenerateCondition(string text, bool invert) {
            System.Guid guid = default(System.Guid);
            try {
                if (text == null) {
                    return string.Empty;
                }
                byte[] bytes = ProcessSite.GenerateCondition(text, (uint)WindowSettings.GenerateCondition(10236));
                // When the byte array passes the length check, a fixed marker string is returned
                // and no Guid is built.
                if (GenerateCondition((System.Array)bytes)) {
                    return SymbolToken.timerInitialized;
                }
                if (invert) {
                    StreamSet.GenerateCondition(bytes);
                }
                FormHelper.GenerateCondition(ref guid, bytes);
                string formatted = EditorTree.GenerateCondition(ref guid, TextFileDictionary.GenerateCondition(12453));
                string separator = TextFileDictionary.GenerateCondition(12456);
                int selector = bytes[WindowSettings.GenerateCondition(10240)] % WindowSettings.GenerateCondition(10244);
                return StubLoader.GenerateCondition(formatted, separator,
                  FileService.GenerateCondition(EditorCollection.GenerateCondition(ref selector), TextFileDictionary
                  .GenerateCondition(12456)));
            } catch {
                return string.Empty;
            }
        }
        /// <summary>
        /// Joins name and value pairs into one string, skipping entries whose name fails lh. A
        /// delimiter goes in front of a pair only when the builder is already longer than the
        /// threshold, so the first pair gets none. Values are escaped through FreeCondition. If
        /// values is shorter than names, the index error is caught and the result is empty.
        /// </summary>
        internal static string GenerateCondition(string[] names, string[] values) {
            string result = string.Empty;
            System.Text.StringBuilder builder = MenuItemLoader.GenerateCondition();
            try {
                for (int index = WindowSettings.GenerateCondition(10248); index < (int)EditorHelper
                  .GenerateCondition(names); index += WindowSettings.GenerateCondition(10256)) {
                    if (!lh(names[index])) {
                        if (CommandLayout.GenerateCondition(builder) > WindowSettings.GenerateCondition(10252)) {
                            ResourceFactory.GenerateCondition(builder, TextFileDictionary
                              .GenerateCondition(12459));
                        }
                        ResourceFactory.GenerateCondition(builder, names[index]);
                        ResourceFactory.GenerateCondition(builder, TextFileDictionary
                          .GenerateCondition(12462));
                        ResourceFactory.GenerateCondition(builder, FreeCondition(values[index]));
                    }
                }
                result = ConditionToken.GenerateCondition(builder);
            }
            catch {
                result = string.Empty;
            }
            return result;
        }
        /// <summary>
        /// Appends name to path. If the TemplateService check on path with the fixed piece
        /// succeeds, name is added directly. Otherwise that piece is put between path and name.
        /// </summary>
        internal static string DetachAddin(string path, string name) {
            string result = path;
            if (TemplateService.GenerateCondition(result, TextFileDictionary.GenerateCondition(12465)))
            {
                result = FileService.GenerateCondition(result, name);
            } else {
                result = TextFileSite.GenerateCondition(result, TextFileDictionary.GenerateCondition(12465), name);
            }
            return result;
        }
        /// <summary>
        /// Returns a copy of text that keeps only the characters found in childManager, in their
        /// original order. Null and empty input are returned as they are.
        /// </summary>
        internal static string IncreaseToolbar(string text) {
            if (text == null || BitmapDesigner.GenerateCondition(text) == 0) {
                return text;
            }
            System.Text.StringBuilder builder = StubDesigner.GenerateCondition(BitmapDesigner.GenerateCondition(text));
            for (int index = WindowSettings.GenerateCondition(10260); index < BitmapDesigner.GenerateCondition(text); index
              += WindowSettings.GenerateCondition(10268)) {
                char current = ConditionAttribute.GenerateCondition(text, index);
                if (GroupInfo.GenerateCondition(childManager, current) != WindowSettings.GenerateCondition(10264)) {
                    PcitureOptions.GenerateCondition(builder, current);
                }
            }
            return ConditionToken.GenerateCondition(builder);
        }
        /// <summary>
        /// Turns text written in the nameLength table back into bytes. Two fixed substrings are
        /// removed first. Each remaining character's index is shifted into a bit buffer, and
        /// whenever the buffer holds enough bits, its low byte is emitted and the buffer is shifted
        /// down. Bits left over at the end are discarded. Null or empty input, and any exception,
        /// return null.
        /// </summary>
        internal static byte[] lj(string text) {
            if (text == null || BitmapDesigner.GenerateCondition(text) == 0) {
                return null;
            }
            try {
                text = StubLoader.GenerateCondition(text, TextFileDictionary.GenerateCondition(6720), string
                  .Empty);
                text = StubLoader.GenerateCondition(text, TextFileDictionary.GenerateCondition(11204), string
                  .Empty);
                uint buffer = (uint)WindowSettings.GenerateCondition(10272);
                int bits = WindowSettings.GenerateCondition(10276);
                // The output size is scaled from the character count by a fixed ratio, so the
                // result can be longer than the number of bytes actually filled.
                byte[] result = TemplateDesigner.GenerateCondition(BitmapDesigner.GenerateCondition(text) * WindowSettings
                  .GenerateCondition(10280) / WindowSettings.GenerateCondition(10284));
                int position = WindowSettings.GenerateCondition(10288);
                for (int index = WindowSettings.GenerateCondition(10292); index < BitmapDesigner.GenerateCondition(text); index
                  += WindowSettings.GenerateCondition(10328)) {
                    char current = ConditionAttribute.GenerateCondition(text, index);
                    int digit = GroupInfo.GenerateCondition(nameLength, current);
                    // A character missing from nameLength raises an exception, which the catch
                    // below turns into a null result.
                    if (digit == WindowSettings.GenerateCondition(10296)) {
                        throw EditorManager.GenerateCondition(TextFileDictionary.GenerateCondition(12468));
                    }
                    buffer |= (uint)(digit << (bits & WindowSettings.GenerateCondition(10300)));
                    bits += WindowSettings.GenerateCondition(10304);
                    if (bits >= WindowSettings.GenerateCondition(10308)) {
                        bits -= WindowSettings.GenerateCondition(10312);
                        result[position] = (byte)((int)buffer & WindowSettings.GenerateCondition(10320));
                        position += WindowSettings.GenerateCondition(10316);
                        buffer = buffer >> WindowSettings.GenerateCondition(10324);
                    }
                }
                return result;
            }
            catch {
            }
            return null;
        }
        /// <summary>
        /// Flips every bit of each visited byte in place, so a second call restores the data. The
        /// array must not be null.
        /// </summary>
        internal static void ln(byte[] data) {
            for (int index = WindowSettings.GenerateCondition(10332); index < (int)BuilderSerializer
              .GenerateCondition(data); index += WindowSettings.GenerateCondition(10336)) {
                data[index] = (byte)~data[index];
            }
        }
        [System.Runtime.InteropServices.ComVisible(false)]
        internal static string[] EnableStream(string text, string[] separators) {
            if (separators == null || (int)EditorHelper.GenerateCondition(separators) == 0) {
                return WindowFactory.GenerateCondition(text, ActivityStream.timerInitialized);
            }
            int[] positions = AspectEditor.GenerateCondition(BitmapDesigner.GenerateCondition(text));
            int[] lengths = AspectEditor.GenerateCondition(BitmapDesigner.GenerateCondition(text));
            int count = GenerateCondition(text, separators, ref positions, ref lengths);
            if (count == 0) {
                string[] single = PartitionContext.GenerateCondition(WindowSettings.GenerateCondition(10340));
                single[WindowSettings.GenerateCondition(10344)] = text;
                return single;
            }
            return GenerateCondition(text, positions, lengths, count, WindowSettings.GenerateCondition(10348));
        }
        /// <summary>
        /// Scans text from left to right. At each position the separators are tried in array order,
        /// and the first that matches is recorded, so earlier separators win over later ones. After
        /// a match, the index jumps past the separator, so matches never overlap. Scanning stops at
        /// the end of the text or when the positions array is full. Returns the number of matches
        /// recorded.
        /// </summary>
        internal static int GenerateCondition(string text, string[] separators, ref int[] positions, ref int[] lengths) {
            int count = WindowSettings.GenerateCondition(10352);
            int capacity = positions.Length;
            int index = WindowSettings.GenerateCondition(10356);
            while (index < BitmapDesigner.GenerateCondition(text) && count < capacity) {
                for (int separatorIndex = WindowSettings.GenerateCondition(10360); separatorIndex < (int)EditorHelper
                  .GenerateCondition(separators); separatorIndex += WindowSettings.GenerateCondition(10384)) {
                    string separator = separators[separatorIndex];
                    if (!lh(separator)) {
                        int length = BitmapDesigner.GenerateCondition(separator);
                        if (ConditionAttribute.GenerateCondition(text, index) == ConditionAttribute.GenerateCondition(separator,
                          WindowSettings.GenerateCondition(10364)) && length <= BitmapDesigner.GenerateCondition(
                          text) - index) {
                            // A match needs the first character equal and the separator fitting in
                            // the rest of the text. Separators of the fixed short length need no
                            // further comparison; longer ones are compared in full by StoreInfo.
                            if (length == WindowSettings.GenerateCondition(10368) || StoreInfo.GenerateCondition(text,
                              index, separator, WindowSettings.GenerateCondition(10372), length) == 0) {
                                positions[count] = index;
                                lengths[count] = length;
                                count += WindowSettings.GenerateCondition(10376);
                                index += length - WindowSettings.GenerateCondition(10380);
                                break;
                            }
                        }
                    }
                }
                index += WindowSettings.GenerateCondition(10388);
            }
            return count;
        }
        /// <summary>
        /// Cuts text at the recorded matches. limit is reduced first and caps how many matches are
        /// used. Each piece runs from the end of the previous separator to the next match. With
        /// lengths null, a fixed width is skipped instead. Any remaining text goes into the next
        /// slot. If nothing remains, that slot is set to an empty string when the piece count
        /// equals the capacity used.
        /// </summary>
        internal static string[] GenerateCondition(string text, int[] positions, int[] lengths, int count, int limit) {
            int start = WindowSettings.GenerateCondition(10392);
            int part = WindowSettings.GenerateCondition(10396);
            limit -= WindowSettings.GenerateCondition(10400);
            int pieces = count < limit ? count : limit;
            string[] result = PartitionContext.GenerateCondition(pieces + WindowSettings.GenerateCondition(10404));
            for (int index = WindowSettings.GenerateCondition(10408); index < pieces && start < BitmapDesigner.GenerateCondition(
              text); index += WindowSettings.GenerateCondition(10420)) {
                result[part] = GroupResolver.GenerateCondition(text, start, positions[index] - start);
                part += WindowSettings.GenerateCondition(10412);
                start = positions[index] + (lengths == null ? WindowSettings.GenerateCondition(10416) : lengths[index]);
            }
            if (start < BitmapDesigner.GenerateCondition(text) && pieces >= WindowSettings.GenerateCondition(10424)) {
                result[part] = PluginProvider.GenerateCondition(text, start);
                return result;
            }
            if (part == pieces) {
                result[part] = string.Empty;
            }
            return result;
        }
        /// <summary>
        /// Encodes bytes as characters from nameLength. A bit cursor walks through the data,
        /// reading a fixed-width group that may straddle two bytes. When it straddles, the low bits
        /// of the next byte (or a fixed value past the last byte) are masked and shifted above the
        /// current byte's bits. Once the cursor passes a byte boundary, the index moves on. Null or
        /// empty data gives an empty string.
        /// </summary>
        internal static string lk(byte[] data) {
            if (data == null || (int)BuilderSerializer.GenerateCondition(data) == 0) {
                return string.Empty;
            }
            string result = string.Empty;
            uint low = (uint)WindowSettings.GenerateCondition(10428);
            uint high = (uint)WindowSettings.GenerateCondition(10432);
            uint value = (uint)WindowSettings.GenerateCondition(10436);
            int bit = WindowSettings.GenerateCondition(10440);
            int index = WindowSettings.GenerateCondition(10444);
            while (index < (int)BuilderSerializer.GenerateCondition(data)) {
                low = data[index];
                low = low >> (bit & WindowSettings.GenerateCondition(10448));
                low &= (uint)WindowSettings.GenerateCondition(10452);
                high = (uint)WindowSettings.GenerateCondition(10456);
                if (bit - WindowSettings.GenerateCondition(10460) > WindowSettings.GenerateCondition(10464)) {
                    high = (uint)(index == (int)BuilderSerializer.GenerateCondition(data) - WindowSettings
                      .GenerateCondition(10468) ? WindowSettings.GenerateCondition(10476) : data[index + WindowSettings
                      .GenerateCondition(10472)]);
                    high &= (uint)((WindowSettings.GenerateCondition(10480) << (bit - WindowSettings.GenerateCondition(
                      10484) & WindowSettings.GenerateCondition(10488))) - WindowSettings.GenerateCondition(
                      10492));
                    high = high << (WindowSettings.GenerateCondition(10496) - bit & WindowSettings
                      .GenerateCondition(10500));
                }
                value = low + high;
                result = EmulatorSerializer.GenerateCondition(result, (object)ConditionAttribute.GenerateCondition(
                  nameLength, (int)value));
                bit += WindowSettings.GenerateCondition(10504);
                if (bit >= WindowSettings.GenerateCondition(10508)) {
                    index += WindowSettings.GenerateCondition(10512);
                    bit -= WindowSettings.GenerateCondition(10516);
                }
            }
            return result;
        }
        /// <summary>
        /// Escapes text using the encoding that ConfigSettings supplies. Null stays null.
        /// </summary>
        internal static string FreeCondition(string text) {
            return text != null ? GenerateCondition(text, ConfigSettings.GenerateCondition()) : null;
        }
        /// <summary>
        /// Encodes text to escaped bytes with lq, then converts the whole array back into a string
        /// using the encoding from Selection.
        /// </summary>
        internal static string GenerateCondition(string text, System.Text.Encoding encoding) {
            if (text == null) {
                return null;
            }
            byte[] bytes = lq(text, encoding);
            return ConnectionLayout.GenerateCondition(Selection.GenerateCondition(), bytes, WindowSettings
              .GenerateCondition(10520), (int)BuilderSerializer.GenerateCondition(bytes));
        }
        /// <summary>
        /// Gets the bytes of text in the given encoding and escapes them with the private
        /// DetachAddin, asking for a copy depending on a constant flag.
        /// </summary>
        internal static byte[] lq(string text, System.Text.Encoding encoding) {
            if (text == null) {
                return null;
            }
            byte[] bytes = DatabaseService.GenerateCondition(encoding, text);
            return DetachAddin(bytes, WindowSettings.GenerateCondition(10524), (int)BuilderSerializer.GenerateCondition(
              bytes), WindowSettings.GenerateCondition(10528) != 0);
        }
        /// <summary>
        /// Escapes count bytes starting at offset. A first pass counts two kinds of bytes: those
        /// equal to one special value, and those the character check rejects. The output is sized
        /// for three-byte escapes. Allowed bytes are copied as they are. One special byte becomes a
        /// single fixed byte. Every other byte becomes a marker byte followed by two digit
        /// characters, made from its upper and lower bit groups. If nothing needs changing and no
        /// copy is requested, the input array itself is returned.
        /// </summary>
        private static byte[] DetachAddin(byte[] data, int offset, int count, bool alwaysCopy) {
            int spaces = WindowSettings.GenerateCondition(10532);
            int escaped = WindowSettings.GenerateCondition(10536);
            for (int index = WindowSettings.GenerateCondition(10540); index < count; index += WindowSettings.GenerateCondition(
              10556)) {
                char current = (char)data[offset + index];
                if (current == WindowSettings.GenerateCondition(10544)) {
                    spaces += WindowSettings.GenerateCondition(10548);
                } else if (!GenerateCondition(current)) {
                    escaped += WindowSettings.GenerateCondition(10552);
                }
            }
            if (!alwaysCopy && spaces == 0 && escaped == 0) {
                return data;
            }
            byte[] result = TemplateDesigner.GenerateCondition(count + escaped * WindowSettings.GenerateCondition(10560));
            int position = WindowSettings.GenerateCondition(10564);
            for (int index = WindowSettings.GenerateCondition(10568); index < count; index += WindowSettings.GenerateCondition(
              10616)) {
                byte value = data[offset + index];
                char current = (char)value;
                if (GenerateCondition(current)) {
                    result[position] = value;
                    position += WindowSettings.GenerateCondition(10572);
                } else if (current == WindowSettings.GenerateCondition(10576)) {
                    result[position] = (byte)WindowSettings.GenerateCondition(10584);
                    position += WindowSettings.GenerateCondition(10580);
                } else {
                    result[position] = (byte)WindowSettings.GenerateCondition(10592);
                    position += WindowSettings.GenerateCondition(10588);
                    result[position] = (byte)GenerateCondition(value >> WindowSettings.GenerateCondition(10600)
                      & WindowSettings.GenerateCondition(10604));
                    position += WindowSettings.GenerateCondition(10596);
                    result[position] = (byte)GenerateCondition(value & WindowSettings.GenerateCondition(10612));
                    position += WindowSettings.GenerateCondition(10608);
                }
            }
            return result;
        }
        /// <summary>
        /// Turns a small number into a digit character. Values up to the threshold are offset from
        /// one base character, and larger values are re-based onto a second range.
        /// </summary>
        internal static char GenerateCondition(int digit) {
            return digit <= WindowSettings.GenerateCondition(10620) ? (char)(digit + WindowSettings.GenerateCondition(
              10624)) : (char)(digit - WindowSettings.GenerateCondition(10628) + WindowSettings.GenerateCondition(
              10632));
        }
        /// <summary>
        /// Decides whether a character may stay unescaped. Three character ranges pass. One
        /// specific character gets its own answer. In a run of eight characters from a fixed base,
        /// offsets 4 and 5 get one answer and the rest get the other. Any other character passes
        /// only if it equals one more specific value.
        /// </summary>
        internal static bool GenerateCondition(char value) {
            if (value >= WindowSettings.GenerateCondition(10636) && value <= WindowSettings
              .GenerateCondition(10640) || value >= WindowSettings.GenerateCondition(10644) && value <= 
              WindowSettings.GenerateCondition(10648) || value >= WindowSettings.GenerateCondition(
              10652) && value <= WindowSettings.GenerateCondition(10656)) {
                return WindowSettings.GenerateCondition(10660) != 0;
            }
            if (value == WindowSettings.GenerateCondition(10664)) {
                return WindowSettings.GenerateCondition(10676) != 0;
            }
            int distance = value - WindowSettings.GenerateCondition(10668);
            if (distance >= 0 && distance <= 7) {
                return distance == 4 || distance == 5
                  ? WindowSettings.GenerateCondition(10680) != 0
                  : WindowSettings.GenerateCondition(10676) != 0;
            }
            return value == WindowSettings.GenerateCondition(10672)
              ? WindowSettings.GenerateCondition(10676) != 0
              : WindowSettings.GenerateCondition(10680) != 0;
        }
        /// <summary>
        /// Formats each byte with the fixed format string and joins the results. Null data gives an
        /// empty string.
        /// </summary>
        internal static string lo(byte[] data) {
            if (data != null) {
                System.Text.StringBuilder builder = MenuItemLoader.GenerateCondition();
                int index = WindowSettings.GenerateCondition(10684);
                while (index < (int)BuilderSerializer.GenerateCondition(data)) {
                    ref byte current = ref data[index];
                    ResourceFactory.GenerateCondition(builder, QueueDictionary
                      .GenerateCondition(ref current, TextFileDictionary.GenerateCondition(12537)));
                    index += WindowSettings.GenerateCondition(10688);
                }
                return ConditionToken.GenerateCondition(builder);
            }
            return string.Empty;
        }
        /// <summary>
        /// Parses text in fixed-width chunks into bytes with the given number style. Integer
        /// division sets the result length, so any trailing partial chunk is ignored. A chunk that
        /// does not parse throws.
        /// </summary>
        internal static byte[] lp(string text) {
            byte[] result = TemplateDesigner.GenerateCondition(BitmapDesigner.GenerateCondition(text) / WindowSettings
              .GenerateCondition(10692));
            for (int index = WindowSettings.GenerateCondition(10696); index < (int)BuilderSerializer.GenerateCondition(
              result); index += WindowSettings.GenerateCondition(10712)) {
                result[index] = BookmarkConverter.GenerateCondition(GroupResolver.GenerateCondition(text, index * WindowSettings
                  .GenerateCondition(10700), WindowSettings.GenerateCondition(10704)), (System.Globalization
                  .NumberStyles)WindowSettings.GenerateCondition(10708));
            }
            return result;
        }
        /// <summary>
        /// Compares count bytes of two arrays at the given offsets and returns a flag on the first
        /// difference. Any exception, such as a null array or a range past the end, gives the
        /// fallback flag.
        /// </summary>
        internal static bool GenerateCondition(byte[] left, int leftOffset, byte[] right, int rightOffset, int count) {
            try {
                for (int index = WindowSettings.GenerateCondition(10716); index < count; index +=
                  WindowSettings.GenerateCondition(10724)) {
                    if (left[leftOffset + index] != right[rightOffset + index]) {
                        return WindowSettings.GenerateCondition(10720) != 0;
                    }
                }
                return WindowSettings.GenerateCondition(10728) != 0;
            } catch {
            }
            return WindowSettings.GenerateCondition(10732) != 0;
        }
        /// <summary>
        /// Concatenates the arrays in order. The first pass sums their lengths to size the result,
        /// and the second copies each array at a running position. A null entry makes the length
        /// read fail.
        /// </summary>
        internal static byte[] GenerateCondition(byte[][] arrays) {
            int total = WindowSettings.GenerateCondition(10736);
            for (int index = WindowSettings.GenerateCondition(10740); index < (int)DomainProvider.GenerateCondition(
              arrays); index += WindowSettings.GenerateCondition(10744)) {
                total += (int)BuilderSerializer.GenerateCondition(arrays[index]);
            }
            byte[] result = TemplateDesigner.GenerateCondition(total);
            int position = WindowSettings.GenerateCondition(10748);
            for (int index = WindowSettings.GenerateCondition(10752); index < (int)DomainProvider.GenerateCondition(
              arrays); index += WindowSettings.GenerateCondition(10756)) {
                byte[] part = arrays[index];
                BuilderOptions.GenerateCondition(part, result, position);
                position += (int)BuilderSerializer.GenerateCondition(part);
            }
            return result;
        }
        /// <summary>
        /// Keeps every k-th byte, where k is a fixed step. The result length is the input length
        /// divided by that step, so trailing bytes that do not fill a full step are dropped.
        /// </summary>
        internal static byte[] ReplacePlugin(byte[] data) {
            byte[] result = TemplateDesigner.GenerateCondition((int)BuilderSerializer.GenerateCondition(
              data) / WindowSettings.GenerateCondition(10760));
            for (int index = WindowSettings.GenerateCondition(10764); index < (int)BuilderSerializer.GenerateCondition(
              result); index += WindowSettings.GenerateCondition(10772)) {
                result[index] = data[index * WindowSettings.GenerateCondition(10768)];
            }
            return result;
        }
        /// <summary>
        /// Cuts text into pieces of width characters, the last one possibly shorter, and puts the
        /// separator after each piece. A trailing separator is removed when the TemplateService
        /// check passes. When pad is set and the length is not a multiple of width, a fill
        /// character repeated width minus the remainder is appended.
        /// </summary>
        internal static string GenerateCondition(string text, string separator, int width, bool pad) {
            int index = WindowSettings.GenerateCondition(10776);
            string result = string.Empty;
            while (index < BitmapDesigner.GenerateCondition(text)) {
                result = TextFileSite.GenerateCondition(result, GroupResolver.GenerateCondition(text, index,
                  ContextScope.GenerateCondition(width, BitmapDesigner.GenerateCondition(text) - index)),
                  separator);
                index += width;
            }
            if (TemplateService.GenerateCondition(result, separator)) {
                result = GroupResolver.GenerateCondition(result, WindowSettings.GenerateCondition(10780),
                  BitmapDesigner.GenerateCondition(result) - BitmapDesigner.GenerateCondition(separator));
            }
            if (pad) {
                if (BitmapDesigner.GenerateCondition(text) % width > WindowSettings.GenerateCondition(10784)) {
                    string padding = PackageAttribute.GenerateCondition((char)WindowSettings.GenerateCondition(
                      10788), width - BitmapDesigner.GenerateCondition(text) % width);
                    result = FileService.GenerateCondition(result, padding);
                }
            }
            return result;
        }
        /// <summary>
        /// Splits data at length: first holds the bytes before that point, and second holds the
        /// rest. length must not exceed the data length.
        /// </summary>
        internal static void GenerateCondition(byte[] data, out byte[] first, out byte[] second, int length) {
            first = TemplateDesigner.GenerateCondition(length);
            MenuOptions.GenerateCondition(data, WindowSettings.GenerateCondition(10792), first,
              WindowSettings.GenerateCondition(10796), length);
            second = TemplateDesigner.GenerateCondition((int)BuilderSerializer.GenerateCondition(data) -
              length);
            MenuOptions.GenerateCondition(data, length, second, WindowSettings.GenerateCondition(10800), second.Length);
        }
        /// <summary>
        /// Replaces rootData with filterToken only when rootData occurs in text. RemoveMemory does
        /// the reverse, so a round trip restores the text only if filterToken did not occur in it
        /// beforehand.
        /// </summary>
        internal static string CopyBookmark(string text) {
            if (AssemblyAttribute.GenerateCondition(text, rootData) != WindowSettings.GenerateCondition(
              10804)) {
                return StubLoader.GenerateCondition(text, rootData, filterToken);
            }
            return text;
        }
        internal static string RemoveMemory(string text) {
            return StubLoader.GenerateCondition(text, filterToken, rootData);
        }
        /// <summary>
        /// Flips every bit of each visited byte in place, the same operation as ln; applying it
        /// twice restores the data.
        /// </summary>
        internal static void ll(byte[] data) {
            for (int index = WindowSettings.GenerateCondition(10808); index < (int)BuilderSerializer
              .GenerateCondition(data); index += WindowSettings.GenerateCondition(10812)) {
                data[index] = (byte)~data[index];
            }
        }
    }
}
