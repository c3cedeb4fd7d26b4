/*
 * Builds a ZPL label string from three parallel arrays indexed by field number: label texts, data
 * values and visibility flags. GetZPLStringForPrint first calls SetupPrinterVariables, which
 * derives margins, wrap widths and per-line character limits from PrinterModel. It then walks the
 * fields in a fixed order: company, group, citation, location, violation, note, amount, contact,
 * vehicle, officer notes and footers. Each section appends ^FO/^FB/^FD fields to one shared
 * StringBuilder and moves a running Y position passed by ref, using line counts from the Append
 * helpers, which estimate wrapping through GetMultipleLineStringArray. The public Build methods
 * read the same array and layout fields, so they depend on both having been set.
 */
using System;
using System.Linq;
using System.Text;

namespace TELRETIA.Mobile.Core.Utilities
{
    /// <summary>
    /// Holds per-call layout state: SetupPrinterVariables overwrites the margin, width and limit
    /// fields, and GetZPLStringForPrint overwrites the four arrays, so these fields reflect the
    /// most recent print.
    /// </summary>
    public class PrintHelper
    {
        #region Printer Variables

        private string _printerModel;
        /// <summary>
        /// Read back in lowercase, with "imz320" when unset or whitespace, so the switch in
        /// SetupPrinterVariables and the imz220 checks compare against lowercase names; the setter
        /// lowercases as well and so needs a non-null value.
        /// </summary>
        public string PrinterModel
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_printerModel))
                    return "imz320";
                return _printerModel.ToLower();
            }
            set { _printerModel = value.ToLower(); }
        }

        /// <summary>
        /// Printable width in dots for the Z320-class layout; every wrap width starts from it minus
        /// the margins, e.g. 576 - 2 * 15 = 546.
        /// </summary>
        private const int Z320MaxDotWidth = 576;
        /// <summary>
        /// Only the imz220 and zq310 data wrap widths come from this value; their company and group
        /// widths are scaled from the 576-dot ones instead.
        /// </summary>
        private const int Z220MaxDotWidth = 384; //68mm/0.1778 = 382.45
        private const int XPositionHeader = 0;
        /// <summary>
        /// Y in dots where the logo and company name are drawn, and the starting value of the
        /// running label Y.
        /// </summary>
        private const int Topmargin = 80;

        /// <summary>
        /// Set in SetupPrinterVariables to 15 and 30, or 45 and 90 for zq520; labels start at
        /// _leftMargin and wrapped data blocks at _doubleLeftMargin.
        /// </summary>
        private int _leftMargin;
        private int _doubleLeftMargin;

        //list field labels first
        private const int LabelFontCharDotHeight = 18;
        /// <summary>
        /// Only the width and gap of the label font are read, by GetDataXPositionOffsetFromLabel,
        /// to place data to the right of a label.
        /// </summary>
        private const int LabelFontCharDotWidth = 10;
        private const int LabelFontInterCharGapDotWidth = 2;
        private const int LabelFontVerticalDotsBetweenLines = 2;
        private const string LabelFont = "ACN";

        private const string DataFont = "ACN";
        private const int DataFontCharDotHeight = 18;
        private const int DataFontCharDotWidth = 10;
        private const int DataFontInterCharGapDotWidth = 2;
        /// <summary>
        /// Kept as double so the divisions in SetupPrinterVariables and the offset code are
        /// floating point before rounding: 546 / 12.0 = 45.5, floored to 45 characters.
        /// </summary>
        private const double DataFontCharAndGapDotWidth = DataFontCharDotWidth + DataFontInterCharGapDotWidth;

        private const string CompanyFont = "AUN";
        private const int CompanyFontCharDotHeight = 25;
        private const int CompanyFontCharDotWidth = 25;
        private const int CompanyFontVerticalDotsBetweenLines = 10;
        /// <summary>
        /// Company and group limits start as Z320 values and are multiplied by the model's scaling
        /// ratio at the end of SetupPrinterVariables.
        /// </summary>
        private int _companyNameMaxChars ;
        private int _companyWordWrapDotWidth;

        private const string GroupFont = "ARN";
        private const int GroupFontCharDotHeight = 40;
        private const int GroupFontCharDotWidth = 40;
        private int _groupWordWrapDotWidth;
        private int _groupNameMaxChars;

        /// <summary>
        /// Characters assumed to fit on one data line at single or double margin; used as chunk
        /// sizes in GetMultipleLineStringArray to predict how many lines a ^FB block will take.
        /// </summary>
        private  int _dataSingleMarginMaxCharsInLine;
        private  int _dataDoubleMarginMaxCharsInLine;

        

        private int _singleMarginWordWrapDotWidth;
        private int _doubleMarginWordWrapDotWidth;

        /// <summary>
        /// Offset added to each label Y to get the matching data Y; SetupPrinterVariables sets it
        /// to 0, so a label and its data print on the same row.
        /// </summary>
        private int FONTHEIGHT_DIFFERENCE_Label_Data ;
        /// <summary>
        /// Resets every layout field from the constants before the model switch, so repeated calls
        /// never compound the scaling. The Z320 baseline is single width 546 and double 516 dots,
        /// 45 and 43 data chars per line, company 21 chars and group 40 chars over 546 dots. Models
        /// that match no case fall to default and keep this baseline.
        /// </summary>
        private void SetupPrinterVariables()
        {


            _leftMargin = 15;
            _doubleLeftMargin = 30;

            _companyNameMaxChars = 21;
            _companyWordWrapDotWidth = (Z320MaxDotWidth - (2 * _leftMargin));

            _groupNameMaxChars = 40;
            _groupWordWrapDotWidth = (Z320MaxDotWidth - (2 * _leftMargin));

            _singleMarginWordWrapDotWidth = (Z320MaxDotWidth - (2 * _leftMargin));
            _doubleMarginWordWrapDotWidth = (Z320MaxDotWidth - (2 * _doubleLeftMargin));

            // Floor keeps the limit to whole characters that fully fit: 516 / 12.0 = 43.0 gives 43
            // for the double margin.
            _dataSingleMarginMaxCharsInLine = (int)Math.Floor(_singleMarginWordWrapDotWidth / DataFontCharAndGapDotWidth);
            _dataDoubleMarginMaxCharsInLine = (int)Math.Floor(_doubleMarginWordWrapDotWidth / DataFontCharAndGapDotWidth);

            FONTHEIGHT_DIFFERENCE_Label_Data = 0;
            // The ratio chosen here is applied after the switch to the company and group limits
            // for every model.
            var scalingRatio = 1f;
            switch (PrinterModel)
            {
                // For imz220 and zq310 the data widths become 384 - 30 = 354 and 384 - 60 = 324
                // dots; the single-margin limit is ceil(354 / 13.0) = 28 and the double one
                // floor(324 / 12) = 27. The 0.6 ratio then gives company 12 chars and group 24
                // chars, both over 327 dots.
                case "imz220":
                case "zq310":
                    scalingRatio = .6f;
                    _singleMarginWordWrapDotWidth = (Z220MaxDotWidth - (2 * _leftMargin));
                    _doubleMarginWordWrapDotWidth = (Z220MaxDotWidth - (2 * _doubleLeftMargin));

                    //setting these values anything >11px per character to 13px per char, because we need to take out 13 to make sure we aren't breaking the words
                    _dataSingleMarginMaxCharsInLine = (int)Math.Ceiling((_singleMarginWordWrapDotWidth) / 13.0);
                    _dataDoubleMarginMaxCharsInLine = (int)Math.Floor(_doubleMarginWordWrapDotWidth / DataFontCharAndGapDotWidth);

                    break;
                case "imz320":
                case "zq320":
                    scalingRatio = 1f;
                    break;
                // For zq520 the margins move to 45 and 90, but the widths and limits here are
                // scaled from the values computed above with 15 and 30: single floor(546 * 1.35) =
                // 737, double floor(516 * 1.35) = 696, chars floor(45 * 1.35) = 60 and floor(43 *
                // 1.35) = 58.
                case "zq520":
                    //76.2 = 300 dpi or 210mm wide
                    //136.06122 = 535.6mm wide
                    scalingRatio = 1.35f;
                    _leftMargin = 45;
                    _doubleLeftMargin = 90;

                    _singleMarginWordWrapDotWidth = (int)Math.Floor((_singleMarginWordWrapDotWidth) * scalingRatio);
                    _doubleMarginWordWrapDotWidth = (int)Math.Floor((_doubleMarginWordWrapDotWidth) * scalingRatio);
                    _dataDoubleMarginMaxCharsInLine = (int)Math.Floor(_dataDoubleMarginMaxCharsInLine * scalingRatio);
                    _dataSingleMarginMaxCharsInLine = (int)Math.Floor(_dataSingleMarginMaxCharsInLine * scalingRatio);

                    break;
                default:
                    scalingRatio = 1f;
                    break;
            }

        // With ratio 1.35 this gives 28 company chars and 54 group chars over 737 dots; the int
        // cast truncates, so 546 * 1.35 = 737.1 becomes 737.
        _companyNameMaxChars = (int)Math.Floor(_companyNameMaxChars * scalingRatio);
        _companyWordWrapDotWidth =(int) (_companyWordWrapDotWidth *scalingRatio);

        _groupNameMaxChars = (int)Math.Floor(_groupNameMaxChars * scalingRatio);
        _groupWordWrapDotWidth = (int)(_groupWordWrapDotWidth * scalingRatio);


        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Appends one data field for a value that should break at any character, and returns the
        /// number of lines it takes so the caller can advance Y. The estimated width is 12 dots per
        /// char minus one trailing gap; when it exceeds the room left after X, the text is pre-cut
        /// into fixed chunks joined by \&amp; so the printer breaks there rather than at
        /// whitespace.
        /// </summary>
        private int AppendBreakOnAnythingString(StringBuilder zplStringBuilder, int X_CoordinateStartPosition,
            int Y_CoordinateStartPosition, string dataString, int wordWrapDotWidth)
        {
            
            var numLinesToPrint = 0;
            var dataStringBuilder = new StringBuilder();
            //major find in starting somewhere besides left edge margin we need to shift the line, impacts printing to 320 only 
            var charOffset = 0;
            var xOffset = 0;
            // A start X past the left margin means the field sits beside its label, so the
            // characters and dots already used are taken off the line: on Z320, X = 155 gives
            // charOffset ceil(155 / 12) = 13 and 546 - 155 = 391 dots of room.
            if (X_CoordinateStartPosition > _leftMargin)
            {
                charOffset = (int)Math.Ceiling(X_CoordinateStartPosition / DataFontCharAndGapDotWidth);
                xOffset = X_CoordinateStartPosition;
            }


            //check and see if we need to print more than one line
            if ((dataString.Length * 10) + ((dataString.Length - 1) * 2) > wordWrapDotWidth - xOffset)
            {
                // Chunk size is the single-margin limit minus charOffset, 45 - 13 = 32 at that X.
                // A 40-char value needs 478 dots, splits as "", 32 chars and 8 chars because of
                // the leading empty element, and so writes three \&-terminated pieces and returns
                // 3.
                var dataStringsArray = GetMultipleLineStringArray(dataString, (_dataSingleMarginMaxCharsInLine - charOffset));

                foreach (var str in dataStringsArray)
                {
                    // \& is the ZPL field-block line break, so each chunk starts a new line inside
                    // the ^FB block.
                    dataStringBuilder.Append(str + @"\&");
                    numLinesToPrint++;
                }
            }
            else
            {
                // Text that fits is written as one line; empty text lands here too, since its
                // estimated width is -2.
                dataStringBuilder.Append(dataString);
                numLinesToPrint++;
            }

            // ^FO sets the position, ^ACN,18,10 selects the data font, and ^FB makes a block of
            // the remaining width whose line limit is the count returned below.
            zplStringBuilder.Append("^FO").Append(X_CoordinateStartPosition).Append(",").Append(Y_CoordinateStartPosition)
                .Append("^").Append(DataFont).Append(",")
                .Append(DataFontCharDotHeight).Append(",").Append(DataFontCharDotWidth)
                .Append("^FB").Append(wordWrapDotWidth - xOffset).Append(",").Append(numLinesToPrint)
                .Append("^FD").Append(dataStringBuilder.ToString()).Append("^FS");

            return numLinesToPrint;
        }

        /// <summary>
        /// Appends a label or data field that the printer's ^FB block word-wraps, and returns a
        /// line count estimated by cutting the escaped text into fixed chunks at the double-margin
        /// limit. Labels (isLabel) get the full double-margin width; data gets that width minus its
        /// X.
        /// </summary>
        private int AppendBreakOnWhiteSpaceString(StringBuilder zplStringBuilder, int X_CoordinateStartPosition,
            int Y_CoordinateStartPosition, string dataString, bool isLabel = false)
        {


            // ^FH is emitted below, so caret and tilde become _-prefixed hex escapes and cannot
            // start a ZPL command; the line estimate then counts each as three characters.
            dataString = dataString.Replace("^", "_5e");
            dataString = dataString.Replace("~", "_7e");

            var numLinesToPrint = 0;
            //this block is for calculating the line count of data
            //if the data position is 40 it needs to display in the right column and should start at 30
            //if it starts at 0 or 10 or 20 it needs to line up with the data compares fine so check for other X cords or 40
            //if not 40 then it'll need to start under the previous line
            var charOffset = 0;
            var xOffset = 0;
            // Same offset rule as AppendBreakOnAnythingString: on Z320 a data X of 155 leaves 43 -
            // 13 = 30 chars per line in the estimate and 516 - 155 = 361 dots in the block.
            if (X_CoordinateStartPosition > _leftMargin)
            {
                charOffset = (int)Math.Ceiling(X_CoordinateStartPosition / DataFontCharAndGapDotWidth);
                xOffset = X_CoordinateStartPosition;
            }


            // At that X a 50-char value splits as "", 30, 20 and counts 3 lines, while text of at
            // most 30 chars counts 1.
            var dataStringsArray = GetMultipleLineStringArray(dataString,
                (_dataDoubleMarginMaxCharsInLine - charOffset));
            // Empty text yields an empty array, so the count is raised to 1 and the field still
            // reserves a row.
            numLinesToPrint = dataStringsArray.Count();
            //when we print imz320 with an image the count starts at 2, when we only print text the count starts at 0
            if (numLinesToPrint <= 0)
                numLinesToPrint = 1;

            // Callers pass labels at X = _leftMargin, which gives no offset, so both branches
            // differ only in whether xOffset is taken off the width.
            if (isLabel)
            {
                zplStringBuilder.Append("^FO").Append(X_CoordinateStartPosition).Append(",").Append(Y_CoordinateStartPosition)
                    .Append("^").Append(DataFont).Append(",")
                    .Append(DataFontCharDotHeight).Append(",").Append(DataFontCharDotWidth)
                    .Append("^FB").Append(_doubleMarginWordWrapDotWidth).Append(",").Append(numLinesToPrint)
                    .Append("^FH")
                    .Append("^FD").Append(dataString)
                    .Append("^FS");
            }
            else
            {
                zplStringBuilder.Append("^FO").Append(X_CoordinateStartPosition).Append(",").Append(Y_CoordinateStartPosition)
                    .Append("^").Append(DataFont).Append(",")
                    .Append(DataFontCharDotHeight).Append(",").Append(DataFontCharDotWidth)
                    .Append("^FB").Append(_doubleMarginWordWrapDotWidth - xOffset).Append(",").Append(numLinesToPrint)
                    .Append("^FH")
                    .Append("^FD").Append(dataString)
                    .Append("^FS");
            }
            return numLinesToPrint;
        }

        /// <summary>
        /// Writes free text that already uses \&amp; as its line separator as one block at the
        /// single-margin width, and returns one line per \&amp;-separated token plus extra lines
        /// for tokens longer than the single-margin limit. Every token is re-emitted with a
        /// trailing \&amp;, so blank lines stay in the printed text.
        /// </summary>
        private int AppendTextBlockWithLineBreaks(StringBuilder zplStringBuilder, int leftMargin,
            int currentYTextPositionData, string dataString)
        {

            int lineCount = 0;
            // Splitting "A\&B\&" gives A, B and an empty token, so a trailing separator counts as
            // a line; empty input gives one empty token and a count of 1.
            var tokens = dataString.Split(new[] { @"\&" }, StringSplitOptions.None);
            var dataStringBuilder = new StringBuilder();
            lineCount = tokens.Count();
            foreach (var lineToken in tokens)
            {
                // A long token adds count - 1 lines, which with the leading empty element equals
                // its number of chunks: a 100-char token on Z320 splits as "", 45, 45, 10 and adds
                // 3, for 4 lines in all.
                if (lineToken.Length > _dataSingleMarginMaxCharsInLine)
                {
                    var multiLine = GetMultipleLineStringArray(lineToken, _dataSingleMarginMaxCharsInLine);
                    var additionalLineCounts = multiLine.Count() - 1;
                    lineCount += additionalLineCounts;
                }

                dataStringBuilder.Append(lineToken + @"\&");
            }
            // The block starts at the given margin but its width is always the single-margin
            // width, 546 dots on Z320.
            zplStringBuilder.Append("^FO").Append(leftMargin).Append(",").Append(currentYTextPositionData)
                .Append("^").Append(DataFont).Append(",")
                .Append(DataFontCharDotHeight).Append(",").Append(DataFontCharDotWidth)
                .Append("^FB").Append(_singleMarginWordWrapDotWidth).Append(",").Append(lineCount)
                .Append("^FD").Append(dataStringBuilder.ToString()).Append("^FS");

            return lineCount;
        }

        /// <summary>
        /// Counts lines exactly like AppendTextBlockWithLineBreaks, but empty tokens are left out
        /// of the printed text while still counted, so a blank source line adds height without
        /// printing an empty row.
        /// </summary>
        private int AppendTextBlockTrimWhiteSpace(StringBuilder zplStringBuilder, int leftMargin,
            int currentYTextPositionData, string dataString)
        {
            int lineCount = 0;
            var tokens = dataString.Split(new[] { @"\&" }, StringSplitOptions.None);
            var dataStringBuilder = new StringBuilder();
            lineCount = tokens.Count();
            foreach (var lineToken in tokens)
            {
                if (lineToken.Length > _dataSingleMarginMaxCharsInLine)
                {
                    var multiLine = GetMultipleLineStringArray(lineToken, _dataSingleMarginMaxCharsInLine);
                    var additionalLineCounts = multiLine.Count() - 1;
                    lineCount += additionalLineCounts;
                }

                // Skipping empty tokens keeps consecutive \& out of the field data; lineCount
                // already includes them.
                if (lineToken != string.Empty)
                {
                    dataStringBuilder.Append(lineToken + @"\&");
                }
            }
            zplStringBuilder.Append("^FO").Append(leftMargin).Append(",").Append(currentYTextPositionData)
                .Append("^").Append(DataFont).Append(",")
                .Append(DataFontCharDotHeight).Append(",").Append(DataFontCharDotWidth)
                .Append("^FB").Append(_singleMarginWordWrapDotWidth).Append(",").Append(lineCount)
                .Append("^FD").Append(dataStringBuilder.ToString()).Append("^FS");

            return lineCount;
        }

        /// <summary>
        /// Writes the violation text as one block at the double margin. RemoveEmptyEntries drops
        /// blank lines from both the text and the count, and long lines are measured against the
        /// double-margin limit, 43 on Z320; empty input returns 0.
        /// </summary>
        private int AppendViolationTextBlock(StringBuilder zplStringBuilder, int doubleLeftMargin,
            int currentYTextPositionData, string dataString)
        {
            int lineCount = 0;
            var tokens = dataString.Split(new[] { @"\&" }, StringSplitOptions.RemoveEmptyEntries);
            var dataStringBuilder = new StringBuilder();
            lineCount = tokens.Count();
            foreach (var lineToken in tokens)
            {
                if (lineToken.Length > _dataDoubleMarginMaxCharsInLine)
                {
                    var multiLine = GetMultipleLineStringArray(lineToken, _dataDoubleMarginMaxCharsInLine);
                    var additionalLineCounts = multiLine.Count() - 1;
                    lineCount += additionalLineCounts;
                }
                dataStringBuilder.Append(lineToken + @"\&");
            }
            zplStringBuilder.Append("^FO").Append(doubleLeftMargin).Append(",").Append(currentYTextPositionData)
                .Append("^").Append(DataFont).Append(",")
                .Append(DataFontCharDotHeight).Append(",").Append(DataFontCharDotWidth)
                .Append("^FB").Append(_doubleMarginWordWrapDotWidth).Append(",").Append(lineCount)
                .Append("^FD").Append(dataStringBuilder.ToString()).Append("^FS");

            return lineCount;
        }

        /// <summary>
        /// Cuts text into fixed-size chunks by writing '|' before every maxCharsInLine-th character
        /// and splitting on '|'. Because a '|' is written before index 0, a cut result starts with
        /// an empty element: "abcdefg" with 3 gives "", "abc", "def", "g". Any '|' already in the
        /// text also splits there.
        /// </summary>
        private string[] GetMultipleLineStringArray(string fullTextString, int maxCharsInLine)
        {
            // Null or empty text returns an empty array, which callers treat as zero lines or
            // raise to one.
            if (string.IsNullOrEmpty(fullTextString))
                return new string[0] { };
            // Text that fits returns a single element with no leading empty one, so callers see a
            // count of 1.
            if (fullTextString.Length <= maxCharsInLine)
                return new[] { fullTextString };
            var newLineStringAddedToWholeString = new StringBuilder();
            // A limit of 0 leaves the builder empty, and splitting "" gives one empty element.
            if (maxCharsInLine != 0)
            {
                for (var i = 0; i < fullTextString.Length; ++i)
                {
                    if (i % maxCharsInLine == 0)
                    {
                        newLineStringAddedToWholeString.Append('|'); //use | as new line create for Z printer
                    }
                    newLineStringAddedToWholeString.Append(fullTextString[i]);
                }
            }

            var splitOnNewLineString = newLineStringAddedToWholeString.ToString().Split(new[] { '|' });

            return splitOnNewLineString;
        }

        #endregion
        /// <summary>
        /// Label height in dots from the last GetZPLStringForPrint call: the final label Y plus 40.
        /// </summary>
        public int DynamicLabelLength { get; set; }
        #region Ticket Print
        /// <summary>
        /// When true, contact fields 15 to 18 print after the amount block.
        /// </summary>
        public bool IncludeContactInPrint { get; set; }
        /// <summary>
        /// Parallel arrays indexed by field number up to 27, so each needs at least 28 elements;
        /// the values at 14, 26 and 27 are read with Replace and must be non-null.
        /// </summary>
        string[] _labelsToPrintArray;
        string[] _infoToPrintArray;
        bool[] _fieldIsVisibleArray;
        string[] _labelsForInfoArray;
       /// <summary>
       /// Optional text printed after the group name; each "\n" becomes a \&amp; line break.
       /// </summary>
       public   string CustomHeaderText { get; set; }
        /// <summary>
        /// Optional text printed last, 10 dots below the footer field, with "\n" turned into \&amp;
        /// breaks.
        /// </summary>
        public string CustomFooterText { get; set; }
        public PrintHelper()
        {

        }

        /// <summary>
        /// Stores the four arrays, but GetZPLStringForPrint replaces all of them and uses its label
        /// argument for the labels-for-info array too, so these values only reach the public Build
        /// methods when those are called on their own.
        /// </summary>
        public PrintHelper(string[] labelsToPrintArray, string[] infoToPrintArray, bool[] fieldIsVisibleArray, string[] labelsForInfoArray)
        {
            _labelsToPrintArray = labelsToPrintArray;
            _infoToPrintArray = infoToPrintArray;
            _fieldIsVisibleArray = fieldIsVisibleArray;
            _labelsForInfoArray = labelsForInfoArray;
        }

        /// <summary>
        /// Builds the whole label between ^XA and ^XZ and sets DynamicLabelLength.
        /// SetupPrinterVariables must run first because every width, margin and limit below comes
        /// from it.
        /// </summary>
        public string GetZPLStringForPrint(string[] XlabelsToPrintArray, string[] XinfoToPrintArray,
            bool[] XfieldIsVisibleArray, string logoZpl = null)
        {
            SetupPrinterVariables();
            _labelsToPrintArray = XlabelsToPrintArray;
            _infoToPrintArray = XinfoToPrintArray;
            _fieldIsVisibleArray = XfieldIsVisibleArray;
            _labelsForInfoArray = XlabelsToPrintArray;

            var printString = new StringBuilder();
            printString.Append("^XA");

            // ^CI28 selects UTF-8 encoding for the field data that follows.
            printString.Append("^CI28");


            var dataXTextPosition = 0;

            // Running Y for labels; most sections add lineCount * 20 + 2 dots, one 18-dot line
            // plus a small gap.
            var currentYTextPositionLabel = Topmargin;
            var lineCount = 1;
            bool blankLineWasAddedOnPrintout = false;
            
            //create company title, allow the company name to spill over onto the next line if there is an image to print beside it that isn't text
            var logoCommand = "^IDE:PrintLogo.PNG^FS";
            // Without logo ZPL the stored E:PrintLogo.PNG is deleted with ^ID; with it, the
            // caller's ZPL goes first and ^IM then prints the stored image at the left and top
            // margins.
            if (!string.IsNullOrWhiteSpace(logoZpl))
            {
                printString.Append(logoZpl);
                logoCommand = "^FO" + _leftMargin+ "," + Topmargin + "^IME:PrintLogo.PNG^FS";
            }
            printString.Append(logoCommand);
            // First split at the full company limit; BuildCompanyPrint may re-split it narrower
            // and hands the array back by ref.
            var companyNameStrings = GetMultipleLineStringArray(_infoToPrintArray[0], _companyNameMaxChars);
            
            BuildCompanyPrint(_infoToPrintArray, logoZpl, printString, ref lineCount, ref companyNameStrings);

            // A name that fits on one line, or an empty one, gets an extra line of space: with no
            // logo on Z320 a 12-char name gives lineCount 2 and Y 80 + 2 * 45 + 20 = 190, while a
            // 30-char name splits as "", 21, 9, giving 3 and Y 235.
            if (companyNameStrings.Count() <= 1)
            {
                lineCount += 1;
            }
            currentYTextPositionLabel += lineCount * 45 + 20;
           
            #region viloation information
            var needsGroupStyle = false;
            // The group name, field 1, is centered across the page at x 0 with the ",0,C"
            // justification of ^FB.
            if (_fieldIsVisibleArray[1])
            {
                var groupNameStrings = GetMultipleLineStringArray(_infoToPrintArray[1], _groupNameMaxChars);
                if (groupNameStrings.Length > 0)
                {
                    lineCount = groupNameStrings.Count();
                    if (lineCount <= 0)
                        lineCount = 1;
                    printString.Append("^FO").Append(0).Append(",").Append(currentYTextPositionLabel).Append("^")
                        .Append(GroupFont).Append(",")
                        .Append(GroupFontCharDotHeight).Append(",").Append(GroupFontCharDotWidth)
                        .Append("^FB").Append(_groupWordWrapDotWidth).Append(",")
                        .Append(lineCount).Append(",0,C")//use this for centering
                        .Append("^FD").Append(_infoToPrintArray[1])
                        .Append("^FS");
                }
                // Y moves 40 dots per group line plus 2. An empty name leaves lineCount at the
                // company value, which is still used here; a split name counts at least 3 because
                // of the leading empty element, so needsGroupStyle is set whenever the name
                // exceeds the group limit.
                currentYTextPositionLabel += (lineCount * GroupFontCharDotHeight) + 2;
                //we need some extra whitespace after because the suggested amount has to fit and the label and
                //data start on the same line even with multiple lines with some cities
                needsGroupStyle = lineCount > 1;
            }

            var currentYTextPositionData = currentYTextPositionLabel + FONTHEIGHT_DIFFERENCE_Label_Data;

            // Without a multi-line group name, 20 more dots separate the heading from the fields.
            if (!needsGroupStyle)
            {
                currentYTextPositionLabel += 20;
                currentYTextPositionData = currentYTextPositionLabel + FONTHEIGHT_DIFFERENCE_Label_Data;
            }
            if (!string.IsNullOrEmpty(CustomHeaderText))
            {
                var headerText = CustomHeaderText.Replace("\n", @"\&"); ;
                lineCount = AppendTextBlockWithLineBreaks(printString, _leftMargin, currentYTextPositionData,
                    headerText);
                // A two-line header advances Y by 2 * 20 + 2 = 42 dots.
                currentYTextPositionLabel += lineCount * 20 + 2;
                currentYTextPositionData = currentYTextPositionLabel + FONTHEIGHT_DIFFERENCE_Label_Data;
            }

            // Citation fields 2 to 6, then location fields 7 to 9, each move the label and data Y
            // by ref.
            BuildCitationPrint(printString, ref dataXTextPosition, ref currentYTextPositionLabel, ref lineCount, ref currentYTextPositionData);

            BuildLocationPrint(_infoToPrintArray, _fieldIsVisibleArray, _labelsForInfoArray, printString,
                ref currentYTextPositionLabel, ref lineCount, ref currentYTextPositionData);


            //don't indent violation info block
            printString.Append("^FO").Append(_leftMargin).Append(",").Append(currentYTextPositionLabel)
                .Append("^").Append(DataFont).Append(",")
                .Append(DataFontCharDotHeight).Append(",").Append(DataFontCharDotWidth)
                .Append("^FD").Append(_labelsForInfoArray[10]).Append("^FS");

            currentYTextPositionLabel += 22; //extra space between label and data
            currentYTextPositionData = currentYTextPositionLabel + FONTHEIGHT_DIFFERENCE_Label_Data;

            // Field 10's label is printed even when its text is empty; the text goes in a
            // double-margin block 22 dots below it.
            lineCount = AppendViolationTextBlock(printString, _doubleLeftMargin, currentYTextPositionData, _infoToPrintArray[10]);
            // An empty violation text counts 0 lines, so only 2 dots are added.
            currentYTextPositionLabel += (lineCount) * 20 + 2;
            currentYTextPositionData = currentYTextPositionLabel + FONTHEIGHT_DIFFERENCE_Label_Data;
            #endregion
            #region add mobile note at the bottom
            // Field 26 has no visibility flag and prints whenever it is non-empty.
            SetMobileNoteText(printString, ref currentYTextPositionLabel, ref lineCount, ref currentYTextPositionData);
            #endregion


            // Each following section starts with the flag cleared, so each adds its 22-dot gap
            // once, before its first field.
            blankLineWasAddedOnPrintout = false;
            #region total amount information
            BuildAmountPaymentDueWarningPrint(printString, ref dataXTextPosition, ref currentYTextPositionLabel, ref lineCount, ref blankLineWasAddedOnPrintout, ref currentYTextPositionData);
            #endregion
            #region contact information
            // Contact fields print only when IncludeContactInPrint is set; the amount block before
            // them always runs.
            if (IncludeContactInPrint)
            {
                blankLineWasAddedOnPrintout = false;
                BuildViolatorDOBAdressPrint(printString, ref dataXTextPosition, ref currentYTextPositionLabel, ref lineCount,
                    ref blankLineWasAddedOnPrintout, ref currentYTextPositionData);
            }
            #endregion

            #region vehicle information
            blankLineWasAddedOnPrintout = false;
            BuildVehicleDetailsPrint(printString, ref dataXTextPosition, ref currentYTextPositionLabel, ref lineCount, ref blankLineWasAddedOnPrintout, ref currentYTextPositionData);
            #endregion
            #region Officer Notes
            // Field 27: the label advances Y by lineCount * 22, the text follows in a trimmed
            // double-margin block, and one line is added for spacing.
            var officerNotesText = (_infoToPrintArray[27]).Replace("\n", @"\&");
            lineCount = 0;
            if (_fieldIsVisibleArray[27] && !string.IsNullOrEmpty(officerNotesText))
            {
                lineCount = AppendBreakOnWhiteSpaceString(printString, _leftMargin, currentYTextPositionLabel, _labelsForInfoArray[27], true);
                currentYTextPositionLabel += lineCount * 22;
                currentYTextPositionData = currentYTextPositionLabel + FONTHEIGHT_DIFFERENCE_Label_Data;

                lineCount = AppendTextBlockTrimWhiteSpace(printString, _doubleLeftMargin, currentYTextPositionData,
                    officerNotesText);
                lineCount = lineCount + 1;
            }
            // When the notes are hidden or empty lineCount is 0, so this adds only 2 dots.
            currentYTextPositionLabel += lineCount * 20 + 2;
            currentYTextPositionData = currentYTextPositionLabel + FONTHEIGHT_DIFFERENCE_Label_Data;
            #endregion
          
            #region violation footer info

           
            lineCount = 0;
            
            // Field 14 prints at the left margin at the data Y left by the officer-notes step.
            var footertext = (_infoToPrintArray[14]).Replace("\n", @"\&");
            if (!string.IsNullOrEmpty(footertext))
            {
                lineCount = AppendTextBlockTrimWhiteSpace(printString, _leftMargin, currentYTextPositionData, footertext);
            }
            // With no footer text lineCount stays 0 and only 2 dots are added.
            currentYTextPositionLabel += lineCount * 20 + 2;

            if (!string.IsNullOrEmpty(CustomFooterText))
            {
                //give printer a break so footer doesn't collide with first print
                currentYTextPositionLabel += 10;
                currentYTextPositionData = currentYTextPositionLabel + FONTHEIGHT_DIFFERENCE_Label_Data;

                //the \n will be literal charaters escaped in a string, we need the "\&" to work, so we swap \n for it
                var footerTextReplaced = CustomFooterText.Replace("\n", @"\&"); ;
                // Printed at the left margin; its line count advances Y at 22 dots per line rather
                // than 20.
                lineCount = AppendTextBlockWithLineBreaks(printString, _leftMargin, currentYTextPositionData,
                    footerTextReplaced);

                currentYTextPositionLabel += lineCount * 22;

            }

            printString.Append("^XZ"); 
            #endregion
            // Set after ^XZ so it covers every advance made above.
            DynamicLabelLength = currentYTextPositionLabel + 40; //add 20 for last footer text and 20 for white space 
            return printString.ToString();
        }

        /// <summary>
        /// Prints field 26 as a single-margin block 22 dots below the current Y when non-empty;
        /// when empty, neither Y nor lineCount changes.
        /// </summary>
        private void SetMobileNoteText(StringBuilder zplStringBuilder, ref int Y_LabelCoordinatePosition, ref int lineCount, ref int Y_DataCoordinatePosition)
        {
            var mobileNoteText = (_infoToPrintArray[26]).Replace("\n", @"\&");
            if (!string.IsNullOrEmpty(mobileNoteText))
            {

                Y_LabelCoordinatePosition += 22; //extra space between label and data
                Y_DataCoordinatePosition = Y_LabelCoordinatePosition + FONTHEIGHT_DIFFERENCE_Label_Data;
                lineCount = AppendTextBlockWithLineBreaks(zplStringBuilder, _leftMargin, Y_DataCoordinatePosition,
                    mobileNoteText);
                Y_LabelCoordinatePosition += lineCount * 20 + 2;
                Y_DataCoordinatePosition = Y_LabelCoordinatePosition + FONTHEIGHT_DIFFERENCE_Label_Data;
            }
        }

        /// <summary>
        /// Emits the company name centered at Topmargin and sets lineCount to its estimated line
        /// count, at least 1. With a logo the text starts at 100 + left margin, 115 on Z320, its
        /// block narrows to 546 - 115 = 431 dots, and the name is re-split at six fewer characters,
        /// 15 on Z320, replacing the caller's array. An empty name emits nothing and leaves
        /// lineCount as it was.
        /// </summary>
        private void BuildCompanyPrint(string[] infoToPrintArray, string logoZpl, StringBuilder zplStringBuilder, ref int lineCount, ref string[] companyNameStrings)
        {
            
            if (companyNameStrings.Length > 0)
            {
                if (!string.IsNullOrWhiteSpace(logoZpl))
                {

                    int LogoLeftMargin = 6;
                    var colCountWithImageLogo = _companyNameMaxChars - LogoLeftMargin;
                    //we need to break the text to a smaller text count to fit beside the logo
                    companyNameStrings = GetMultipleLineStringArray(infoToPrintArray[0], colCountWithImageLogo);
                }

                lineCount = companyNameStrings.Count();
                if (lineCount <= 0)
                    lineCount = 1;
                zplStringBuilder.Append("^FO");
                var maxWordwrap = _companyWordWrapDotWidth;

                if (!string.IsNullOrWhiteSpace(logoZpl))
                {
                    var xCoordinateOffsetFromLogo = 100 + _leftMargin;
                    zplStringBuilder.Append(xCoordinateOffsetFromLogo);
                    maxWordwrap -= xCoordinateOffsetFromLogo;
                }
                else
                    zplStringBuilder.Append(0);
                zplStringBuilder.Append("," + Topmargin).Append("^").Append(CompanyFont).Append(",").Append(CompanyFontCharDotHeight).Append(",")
                                    .Append(CompanyFontCharDotWidth).Append("^FB")
                                    .Append(maxWordwrap).Append(",").Append(lineCount)
                                    .Append(",0,C")
                                    .Append("^FD").Append(infoToPrintArray[0])
                                    .Append("^FS");
            }
        }

        /// <summary>
        /// Prints visible, non-empty fields 19 to 25 as label-then-data rows, adding the 22-dot gap
        /// before the first one. Data starts right of the label at GetDataXPositionOffsetFromLabel;
        /// values without a space break anywhere, others at whitespace. Y advances by the data's
        /// line count, and the label call's count is not used.
        /// </summary>
        public void BuildVehicleDetailsPrint(StringBuilder zplStringBuilder, ref int dataXTextPosition, ref int Y_LabelCoordinatePosition, ref int lineCount, ref bool blankLineAddedOnPrintout, ref int Y_DataCoordinatePosition)
        {
            for (var j = 19; j < 26; j++) //only vehicle fields (19-25) *remove notes from this build
            {
                if (_fieldIsVisibleArray[j] && !string.IsNullOrEmpty(_infoToPrintArray[j]))
                {
                    if (!blankLineAddedOnPrintout)
                    {
                        blankLineAddedOnPrintout = true;
                        Y_LabelCoordinatePosition += 22; //extra space between label and data
                        Y_DataCoordinatePosition = Y_LabelCoordinatePosition + FONTHEIGHT_DIFFERENCE_Label_Data;
                    }
                    AppendBreakOnWhiteSpaceString(zplStringBuilder, _leftMargin, Y_LabelCoordinatePosition,
                        _labelsForInfoArray[j], true);
                    // The offset comes from the label array's length, while the printed label
                    // comes from the labels-for-info array; GetZPLStringForPrint makes them the
                    // same array.
                    dataXTextPosition = GetDataXPositionOffsetFromLabel(_labelsToPrintArray[j].Length,
                        LabelFontCharDotWidth, LabelFontInterCharGapDotWidth);
                    //make sure the license field below doesn't break any of the characters. small license numbers can break badly
                    if (!_infoToPrintArray[j].Contains(" "))
                        lineCount = AppendBreakOnAnythingString(zplStringBuilder, dataXTextPosition, Y_DataCoordinatePosition,
                            _infoToPrintArray[j], _singleMarginWordWrapDotWidth);
                    else
                        lineCount = AppendBreakOnWhiteSpaceString(zplStringBuilder, dataXTextPosition, Y_DataCoordinatePosition,
                        _infoToPrintArray[j], false);
                    if (j == 25)  //only add extra line for vehicle notes, without break on white space it isn't creating a second line with one line to print
                        lineCount = lineCount + 1;
                    // A one-line value moves Y 22 dots; field 25 gets one extra line, so 42.
                    Y_LabelCoordinatePosition += lineCount * 20 + 2;
                    Y_DataCoordinatePosition = Y_LabelCoordinatePosition + FONTHEIGHT_DIFFERENCE_Label_Data;
                }
            }
        }

        /// <summary>
        /// Uses the vehicle row layout for fields 15 to 18; the 22-dot gap is added only when at
        /// least one of them prints.
        /// </summary>
        public void BuildViolatorDOBAdressPrint(StringBuilder zplStringBuilder, ref int dataXTextPosition, ref int Y_LabelCoordinatePosition, ref int lineCount, ref bool blankLineAddedOnPrintout, ref int Y_DataCoordinatePosition)
        {
            for (var j = 15; j < 19; j++) //only name DOB(need the DOB for border crossers) and license fields(18 and 19)) ****exclude 19
            {
                if (_fieldIsVisibleArray[j] && !string.IsNullOrEmpty(_infoToPrintArray[j]))
                {
                    if (!blankLineAddedOnPrintout)
                    {
                        blankLineAddedOnPrintout = true;
                        Y_LabelCoordinatePosition += 22; //extra space between label and data
                        Y_DataCoordinatePosition = Y_LabelCoordinatePosition + FONTHEIGHT_DIFFERENCE_Label_Data;
                    }
                    AppendBreakOnWhiteSpaceString(zplStringBuilder, _leftMargin, Y_LabelCoordinatePosition,
                        _labelsForInfoArray[j], true);
                    dataXTextPosition = GetDataXPositionOffsetFromLabel(_labelsToPrintArray[j].Length,
                        LabelFontCharDotWidth, LabelFontInterCharGapDotWidth);
                    //make sure the license field below doesn't break any of the characters. small license numbers can break badly
                    if (!_infoToPrintArray[j].Contains(" "))
                        lineCount = AppendBreakOnAnythingString(zplStringBuilder, dataXTextPosition, Y_DataCoordinatePosition,
                            _infoToPrintArray[j], _singleMarginWordWrapDotWidth);
                    else
                        lineCount = AppendBreakOnWhiteSpaceString(zplStringBuilder, dataXTextPosition, Y_DataCoordinatePosition,
                        _infoToPrintArray[j], false);
                    Y_LabelCoordinatePosition += lineCount * 20 + 2;
                    Y_DataCoordinatePosition = Y_LabelCoordinatePosition + FONTHEIGHT_DIFFERENCE_Label_Data;
                }
            }
        }

        /// <summary>
        /// Prints fields 11 to 13. The 22-dot gap is added on the first pass before any visibility
        /// check, so it appears even when none of them print. Unlike other sections the label's
        /// line count is kept in lineCount, which the imz220 branch for field 12 uses.
        /// </summary>
        public void BuildAmountPaymentDueWarningPrint(StringBuilder zplStringBuilder, ref int dataXTextPosition, ref int Y_LabelCoordinatePosition, ref int lineCount, ref bool blankLineAddedOnPrintout, ref int Y_DataCoordinatePosition)
        {
            //dots on the cordinates are adjusted for the z320 and should pretty much work off any printer //first is uncoditionlly printed in this order
            for (var j = 11; j < 14; j++)
            {
                if (!blankLineAddedOnPrintout)
                {
                    blankLineAddedOnPrintout = true;
                    Y_LabelCoordinatePosition += 22; //extra space between label and data
                    Y_DataCoordinatePosition = Y_LabelCoordinatePosition + FONTHEIGHT_DIFFERENCE_Label_Data;
                }
                if (_fieldIsVisibleArray[j])
                {
                    if (!string.IsNullOrEmpty(_infoToPrintArray[j]))
                    {
                        lineCount = AppendBreakOnWhiteSpaceString(zplStringBuilder, _leftMargin, Y_LabelCoordinatePosition,
                            _labelsForInfoArray[j], true);
                        dataXTextPosition = GetDataXPositionOffsetFromLabel(_labelsToPrintArray[j].Length,
                            LabelFontCharDotWidth, LabelFontInterCharGapDotWidth);
                        //make sure the license field below doesn't break any of the characters. small license numbers can break badly
                        if (!_infoToPrintArray[j].Contains(" ") && !((j == 12) && (PrinterModel == "imz220")))
                            lineCount = AppendBreakOnAnythingString(zplStringBuilder, dataXTextPosition, Y_DataCoordinatePosition,
                                _infoToPrintArray[j], _singleMarginWordWrapDotWidth);
                        else
                        {
                            // On imz220 field 12 moves to its own row: Y first moves past the
                            // label, 22 dots for a one-line label, then the data is written at the
                            // left margin and word-wrapped.
                            if (j == 12 && PrinterModel == "imz220")
                            {
                                Y_LabelCoordinatePosition += lineCount * 20 + 2;
                                Y_DataCoordinatePosition = Y_LabelCoordinatePosition + FONTHEIGHT_DIFFERENCE_Label_Data;
                                lineCount = AppendBreakOnWhiteSpaceString(zplStringBuilder, _leftMargin,
                                    Y_DataCoordinatePosition,
                                    _infoToPrintArray[j], false);//for whatever reason this default data format is forcing the line break off and on
                            }
                            else
                            {
                                lineCount = AppendBreakOnWhiteSpaceString(zplStringBuilder, dataXTextPosition,
                                Y_DataCoordinatePosition,
                                _infoToPrintArray[j], false);
                            }
                        }
                        Y_LabelCoordinatePosition += lineCount * 20 + 2;
                        Y_DataCoordinatePosition = Y_LabelCoordinatePosition + FONTHEIGHT_DIFFERENCE_Label_Data;
                    }
                }
            }
        }

        /// <summary>
        /// Prints fields 7 to 9 with the data on rows below its label: the label at the left
        /// margin, Y moved past its lines, then the data, with newlines removed, in a double-margin
        /// block. Only the label Y is advanced after the data; the next step recomputes the data Y
        /// from it.
        /// </summary>
        private void BuildLocationPrint(string[] infoToPrintArray, bool[] fieldIsVisibleArray, string[] labelsForInfoArray, StringBuilder zplStringBuilder, ref int Y_LabelCoordinatePosition, ref int lineCount, ref int Y_DataCoordinatePosition)
        {
            //vehicle/location information last 7-9
            for (var j = 7; j < 10	; j++)
            {
                if (fieldIsVisibleArray[j] && !string.IsNullOrEmpty(infoToPrintArray[j]))
                {
                    lineCount = AppendBreakOnWhiteSpaceString(zplStringBuilder, _leftMargin, Y_LabelCoordinatePosition, labelsForInfoArray[j], true);

                    Y_LabelCoordinatePosition += lineCount * 20 + 2;
                    Y_DataCoordinatePosition = Y_LabelCoordinatePosition + FONTHEIGHT_DIFFERENCE_Label_Data;

                    lineCount = AppendBreakOnWhiteSpaceString(zplStringBuilder, _doubleLeftMargin, Y_DataCoordinatePosition,
                            infoToPrintArray[j].Replace("\n", ""), false);
                    Y_LabelCoordinatePosition += lineCount * 20 + 2;
                }
            }
        }

        /// <summary>
        /// Prints fields 2 to 6 as label-then-data rows. Field 2 always breaks anywhere, the others
        /// break anywhere only when they contain no space, and on imz220 field 4 is written under
        /// its label at the left margin instead of beside it.
        /// </summary>
        public void BuildCitationPrint(StringBuilder zplStringBuilder, ref int dataXTextPosition, ref int Y_LabelCoordinatePosition, ref int lineCount, ref int Y_DataCoordinatePosition)
        {
            //numbering and address info
            for (var j = 2; j < 7; j++)
            {
                if (_fieldIsVisibleArray[j] && !string.IsNullOrEmpty(_infoToPrintArray[j]))
                {
                    lineCount = AppendBreakOnWhiteSpaceString(zplStringBuilder, _leftMargin, Y_LabelCoordinatePosition, _labelsForInfoArray[j], true);

                    dataXTextPosition = GetDataXPositionOffsetFromLabel(_labelsToPrintArray[j].Length,
                                                                LabelFontCharDotWidth, LabelFontInterCharGapDotWidth);
                    // On Z320 a 10-char label places the data at 15 + 100 + 18 + 10 = 143.
                    if (((j == 2) || !_infoToPrintArray[j].Contains(" ")) && !((j == 4) && (PrinterModel == "imz220")))
                        lineCount = AppendBreakOnAnythingString(zplStringBuilder, dataXTextPosition, Y_DataCoordinatePosition,
                            _infoToPrintArray[j], _singleMarginWordWrapDotWidth);
                    else
                    {
                        if (j == 4 && PrinterModel == "imz220")
                        {
                            // The label's line count from above moves Y down one row before the
                            // data, 22 dots for a one-line label.
                            Y_LabelCoordinatePosition += lineCount * 20 + 2;
                            Y_DataCoordinatePosition = Y_LabelCoordinatePosition + FONTHEIGHT_DIFFERENCE_Label_Data;
                            lineCount = AppendBreakOnAnythingString(zplStringBuilder, _leftMargin, Y_DataCoordinatePosition,
                                _infoToPrintArray[j], _singleMarginWordWrapDotWidth);
                        }
                        else {
                            lineCount = AppendBreakOnWhiteSpaceString(zplStringBuilder, dataXTextPosition,
                            Y_DataCoordinatePosition,
                            _infoToPrintArray[j], false);
                        }
                    }
                    // Fields 3 and 6 get one more line, so a one-line value there advances 42 dots
                    // instead of 22.
                    lineCount = AddExtraLine(lineCount, j);
                    Y_LabelCoordinatePosition += lineCount * 20 + 2;
                    Y_DataCoordinatePosition = Y_LabelCoordinatePosition + FONTHEIGHT_DIFFERENCE_Label_Data;
                }
            }
        }

        /// <summary>
        /// Adds one line for fields 3 and 6 and returns other counts unchanged.
        /// </summary>
        private static int AddExtraLine(int lineCount, int index)
        {
            if (index == 3 || index == 6)
                lineCount++;
            return lineCount;
        }

        /// <summary>
        /// X where data starts on the same row as a label: left margin, the label's characters and
        /// inner gaps, plus one more character width as spacing. On Z320 a 6-char label gives 15 +
        /// 60 + 10 + 10 = 95; it uses character count, not any wrapping of the label.
        /// </summary>
        private int GetDataXPositionOffsetFromLabel(int numLabelChars, int fontwidth, int gapwidth)
        {
            var numAdditionalGaps = numLabelChars - 1;
            return _leftMargin + numLabelChars * fontwidth + numAdditionalGaps * gapwidth + fontwidth; //add font width once more for spacing
        }
        #endregion
    }
}
