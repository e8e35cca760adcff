namespace Elsalix.Rooster.ViewModel.Utility
{
    using System;
    using Color = PdfSharp.Drawing.XColors;
    using Point = PdfSharp.Drawing.XPoint;
    using XFontStyle = PdfSharp.Drawing.XFontStyleEx;
    using System.IO;
    using Enums;
    using HardwareWorkspace;
    using PdfSharp.Drawing;
    using PdfSharp.Pdf;

    /// <summary>
    /// Generates a PDF document containing the labels for installation
    /// </summary>
    public class DeviceLabelGenerator
    {
        /// <summary>
        /// Layout values are in points, the XGraphics default unit. The page holds a row-header
        /// column on the left and a grid of labels to its right, four labels per row: two input
        /// columns, then two output columns.
        /// </summary>
        private const int PAGE_TOPMARGIN = 30;
        private const int PAGE_LEFTMARGIN = 50;
        /// <summary>
        /// The label grid starts 20 points below the column headers: 30 + 20 = 50.
        /// </summary>
        private const int LABEL_TOPMARGIN = PAGE_TOPMARGIN + 20;
        /// <summary>
        /// C# constants may refer to one declared further down. 50 + 170 = 220, so label column 1
        /// starts where the row-header column ends.
        /// </summary>
        private const int LABEL_LEFTMARGIN = PAGE_LEFTMARGIN + ROWHEADER_WIDTH;
        private const int ROWHEADER_WIDTH = 170;
        private const int TEXT_HEIGHT = 15;
        private const int LABEL_WIDTH = 75;
        /// <summary>
        /// Row r has its top at 50 + (r - 1) * 67. For example, row 3 starts at 184.
        /// </summary>
        private const int LABEL_HEIGHT = 67;
        /// <summary>
        /// WriteRADLabels only adds a page when _currentRow + rows needed &gt; 10. So starting at
        /// row 1 with 9 rows (1 + 9 = 10) stays on the page, and a RAD ends on row 9 at the latest.
        /// </summary>
        private const int MAX_ROWS_PER_PAGE = 10;
        #region Variables
        /// <summary>
        /// Variable for holding generated document to be saved.
        /// </summary>
        PdfDocument _document;
        /// <summary>
        /// Replaced on every AddNewPage, and _gfx is rebound to it at the same time.
        /// </summary>
        PdfPage _page;
        /// <summary>
        /// gfx object used to write on _page.
        /// </summary>
        XGraphics _gfx;
        /// <summary>
        /// Font used to write labels.
        /// </summary>
        XFont _baseFont;
        /// <summary>
        /// Font used to write header columns.
        /// </summary>
        XFont _headerFont;
        /// <summary>
        /// Font Pen used to write header columns.
        /// </summary>
        XPen _headerTextPen;
        /// <summary>
        /// Font Brush used to write header columns.
        /// </summary>
        XSolidBrush _headerTextBrush;
        /// <summary>
        /// Font used to trim label.
        /// </summary>
        XFont _trimFont;
        /// <summary>
        /// Font Brush used to write inside labels.
        /// </summary>
        XSolidBrush _labelTextBrush;
        /// <summary>
        /// Pen used to draw the outline of the labels.
        /// </summary>
        XPen _labelBackgroundPen;
        /// <summary>
        /// Brush used to color the background of the labels.
        /// </summary>
        XSolidBrush _labelBackgroundBrush;
        /// <summary>
        /// Keep track of the current row so we can throw in a new page if necessary.
        /// </summary>
        int _currentRow;
        #endregion

        /// <summary>
        /// Constructor
        /// Pass in LABEL_COLOR enum for Black, White or Ivory coloring on the labels.
        /// </summary>
        /// <param name="labelColor"></param>
        public DeviceLabelGenerator(LABEL_COLOR labelColor)
        {
            // Fonts and brushes are built once here and reused on every page of the document.
            _document = new PdfDocument();

            // font for inside label
            _baseFont = new XFont("Arial", 10, XFontStyle.Regular);

            //create head renderer
            _headerFont = new XFont("Arial", 10, XFontStyle.Regular);
            // A width of 0 means the thinnest line the output device can draw, per the PDF
            // line-width rule. WriteInstructions uses this pen for the underlines.
            _headerTextPen = new XPen(XColor.FromName("black"), 0);
            _headerTextBrush = new XSolidBrush(Color.Black);

            // Smaller than the label font, so the trim hint stays clear of the channel name drawn
            // lower in the same box.
            _trimFont = new XFont("Arial", 8, XFontStyle.Regular);

            // The three label fields are set only in these cases.
            switch (labelColor)
            {
                case LABEL_COLOR.White:
                    _labelTextBrush = new XSolidBrush(Color.Black);
                    _labelBackgroundPen = new XPen(XColor.FromName("black"));
                    // The fill is transparent so the paper shows through, and the outline and text
                    // are black.
                    _labelBackgroundBrush = new XSolidBrush(Color.Transparent);
                    break;
                case LABEL_COLOR.Black:
                    _labelTextBrush = new XSolidBrush(Color.White);
                    // The outline and text are white so they show against the black fill.
                    _labelBackgroundPen = new XPen(XColor.FromName("white"));
                    _labelBackgroundBrush = new XSolidBrush(Color.Black);
                    break;
                case LABEL_COLOR.Ivory:
                    _labelTextBrush = new XSolidBrush(Color.Black);
                    _labelBackgroundPen = new XPen(XColor.FromName("black"));
                    // Same black text and outline as White, over a light fill given as RGB bytes.
                    _labelBackgroundBrush = new XSolidBrush(XColor.FromArgb(0xF9, 0xF4, 0xDC));
                    break;
            }
        }

        /// <summary>
        /// Method called to create the PDF document.
        /// </summary>
        /// <param name="filename">Absolute path to store report</param>
        public void Create(string filename)
        {
            // A page, and with it _gfx, must exist before anything is drawn. The instructions come
            // after the labels because their position depends on the final _currentRow.
            AddNewPage(true);
            // Starts from the host device. WriteDeviceLabels then walks the expansion-port chain,
            // so labels appear in chain order.
            WriteDeviceLabels(VMLocator.ConfigurationStatic.HardwareWorkspaceVM.HostDeviceVM);
            WriteInstructions();

            // check path
            this.CheckPath(filename);

            //save report
            this._document.Save(filename);
        }

        /// <summary>
        /// Starts up a new page and writes the relevant headers.
        /// </summary>
        /// <param name="addIOHeader"></param>
        private void AddNewPage(bool addIOHeader)
        {
            _page = _document.AddPage();
            // Every draw call goes through _gfx, so it must be rebound whenever the page changes.
            _gfx = XGraphics.FromPdfPage(_page);
            // Rows are 1-based. WriteChannelLabel and WriteRowHeader subtract 1 when positioning.
            _currentRow = 1;

            // Only the instructions page passes false, since it carries no label grid.
            if (addIOHeader) this.WriteColumnHeaders();
        }

        /// <summary>
        /// Calls the proper device to write its own labels and the labels of the device attached to it.
        /// </summary>
        /// <param name="deviceVM"></param>
        private void WriteDeviceLabels(Elsalix.Rooster.ViewModel.HardwareWorkspace.Device_VM deviceVM)
        {
            // A null device ends the expansion chain. Types other than Hal1_VM and Exp1_VM produce
            // no labels and also end the walk.
            if (deviceVM == null)
            {
                return;
            }
            else if (deviceVM is Hal1_VM)
            {
                // Mutual recursion: the HAL1 writer calls back into this method for its expansion
                // port, so the depth equals the chain length.
                WriteHAL1Labels(deviceVM as Hal1_VM);
            }
            else if (deviceVM is Exp1_VM)
            {
                WriteEXP1Labels(deviceVM as Exp1_VM);
            }
        }

        /// <summary>
        /// Writes the labels of the RADs attached to the HAL1. Then calls the devices attached to the Expansion Port if they exist.
        /// </summary>
        /// <param name="hal1VM"></param>
        private void WriteHAL1Labels(Hal1_VM hal1VM)
        {
            // A port with no device, or with a device that is not a Rad_VM, gives null from the
            // as-cast. WriteRADLabels skips null.
            foreach (var port in hal1VM.Rads)
            {
                WriteRADLabels(port.ConfiguredDeviceVM as Rad_VM);
            }
            // Follows the expansion port to the next device in the chain. A non-Device_VM or empty
            // port yields null and ends the walk.
            WriteDeviceLabels(hal1VM.MyExpansionPortVM.ConfiguredDeviceVM as Device_VM);
        }

        /// <summary>
        /// Writes the labels of the RADs attached to the EXP1. Then calls the devices attached to the Expansion Port if they exist.
        /// </summary>
        /// <param name="exp1VM"></param>
        private void WriteEXP1Labels(Exp1_VM exp1VM)
        {
            foreach (var port in exp1VM.Rads)
            {
                // Same rule as the HAL1 ports: empty or non-RAD ports become null and are skipped.
                WriteRADLabels(port.ConfiguredDeviceVM as Rad_VM);
            }
            // Continues the chain through this expander's own expansion port.
            WriteDeviceLabels(exp1VM.ExpansionPortVM.ConfiguredDeviceVM as Device_VM);
        }

        /// <summary>
        /// Writes the device label and both the input and output channel labels.
        /// </summary>
        /// <param name="radVM"></param>
        private void WriteRADLabels(Rad_VM radVM)
        {
            // RADs that are missing, have model NONE, or have HasLabels off take up no rows.
            if (radVM != null && radVM.Model != DEVICE_MODEL.NONE && radVM.HasLabels)
            {
                // calculate how many rows to write for RAD
                int remainder;
                // Two input labels fit per row. For example, 3 inputs give 3 / 2 = 1 with
                // remainder 1, which rounds up to 2 rows.
                var numRowsInput = Math.DivRem(radVM.HardwareInputs.Count, 2, out remainder);
                // if odd inputs leave a blank space on that row
                if (remainder > 0) numRowsInput += 1;

                int remainder2;
                // Same rounding for outputs: 5 outputs give 2 remainder 1, so 3 rows.
                var numRowsOutput = Math.DivRem(radVM.HardwareOutputs.Count, 2, out remainder2);
                if (remainder2 > 0) numRowsOutput += 1;

                // Inputs and outputs sit side by side, so the RAD takes the taller of the two. For
                // example, 2 input rows and 3 output rows give 3.
                int numRowsTotal = Math.Max(numRowsInput, numRowsOutput);

                // check if we have space for the RAD, if not add new page.
                if (this._currentRow + numRowsTotal > MAX_ROWS_PER_PAGE)
                {
                    // AddNewPage resets _currentRow to 1, so the RAD starts at the top of the new
                    // page with fresh column headers.
                    this.AddNewPage(true);
                }

                // write RAD label (ie RAD 1  Mongoose iF...)
                var deviceName = "RAD: " + radVM.NameVM.Name;
                // Concatenation uses the enum member name.
                var modelName = "Model: " + radVM.Model;
                var portString = "Path: " + radVM.PortVM.GetDeviceWindowPath();
                // The header is drawn at the RAD's first row. The channel loops below read
                // _currentRow, so it must not change until after both loops.
                WriteRowHeader(_currentRow, deviceName, modelName, portString);

                // write the inputs
                var row = _currentRow;
                var column = 1;
                int i = 0;
                foreach (var port in radVM.HardwareInputs)
                {
                    // The quotient picks the row and the remainder picks the column. i = 0, 1 go
                    // on the first row in columns 0 and 1; i = 2 goes one row down in column 0.
                    row = _currentRow + Math.DivRem(i, 2, out column);
                    // Input labels land in grid columns 1 and 2. Each input port must hold an
                    // AudioChannel_VM: otherwise the as-cast is null and reading NameVM throws.
                    WriteChannelLabel(row, column + 1, (port.ConfiguredDeviceVM as AudioChannel_VM).NameVM.Name);
                    i++;
                }

                // write the outputs
                row = _currentRow;
                column = 1;
                i = 0;
                foreach (var port in radVM.HardwareOutputs)
                {
                    row = _currentRow + Math.DivRem(i, 2, out column);
                    // The offset of 2 moves outputs to grid columns 3 and 4. For example, i = 3
                    // gives row + 1 and column 4, so X = 220 + 3 * 75 = 445. The same
                    // AudioChannel_VM rule applies.
                    WriteChannelLabel(row, 2 + column + 1, (port.ConfiguredDeviceVM as AudioChannel_VM).NameVM.Name);
                    i++;
                }

                // increment currentRow
                _currentRow = _currentRow + numRowsTotal;

            }
        }

        /// <summary>
        /// Draws one caption over each pair of label columns, above the first row.
        /// </summary>
        private void WriteColumnHeaders()
        {
            // write a little header above each group
            float left = LABEL_LEFTMARGIN;
            // The header sits 20 points above the label grid (30 vs 50) and is 15 high, leaving a
            // 5-point gap.
            float top = PAGE_TOPMARGIN;
            // Two label widths (2 * 75), so each caption centers over its own pair of columns and
            // the output caption starts at 220 + 150 = 370.
            float width = 150;
            float height = TEXT_HEIGHT;

            var rectInput = new XRect(left, top, width, height);
            this._gfx.DrawString("Input Channels", this._headerFont, this._headerTextBrush, rectInput, XStringFormats.Center);

            // Starts at grid column 3, matching the output offset in WriteRADLabels.
            var rectOutput = new XRect(left + width, top, width, height);
            this._gfx.DrawString("Output Channels", this._headerFont, this._headerTextBrush, rectOutput, XStringFormats.Center);

        }

        /// <summary>
        /// Given the row and column of where the label goes, writes the required outline and text.
        /// </summary>
        /// <param name="row"></param>
        /// <param name="column"></param>
        /// <param name="channelName"></param>
        private void WriteChannelLabel(int row, int column, string channelName)
        {
            // X,Y - Location of top left corner
            float X = (float)LABEL_LEFTMARGIN + (column - 1) * LABEL_WIDTH;
            // Example: row 2, column 3 gives X = 220 + 2 * 75 = 370 and Y = 50 + 67 = 117.
            float Y = (float)LABEL_TOPMARGIN + (row - 1) * LABEL_HEIGHT;
            // H/W - Height and width of the label
            float width = LABEL_WIDTH;
            // The box is the full cell, so neighboring labels share their outline edges.
            float height = LABEL_HEIGHT;

            // Draw the label
            _gfx.DrawRectangle(_labelBackgroundPen, _labelBackgroundBrush, new XRect(X, Y, width, height));

            //write the trim line
            _gfx.DrawString("Trim to finish", this._trimFont, this._labelTextBrush, new XRect(X + 3, Y + 10, width - 6, 22), XStringFormats.Center);

            // figure out of the font is too big to fit and downsize

            var labelFont = _baseFont;
            // The base font is kept as the starting size; only a local copy shrinks, so later
            // labels start from 10 points again.
            var stringSize = _gfx.MeasureString(channelName, labelFont);
            // Shrinks 1 point per pass until the name is no wider than 72 (75 - 3). The size floor
            // of 1 guarantees the loop ends.
            while (stringSize.Width > width - 3 && labelFont.Size > 1)
            {
                // Each pass builds a new font with the base family and style at the smaller size.
                labelFont = new XFont(_baseFont.FontFamily.Name, labelFont.Size - 1, _baseFont.Style);
                stringSize = _gfx.MeasureString(channelName, labelFont);
            }

            // write the channel text
            _gfx.DrawString(channelName, labelFont, this._labelTextBrush, new XRect(X + 3, Y + 44, width - 6, 22), XStringFormats.Center);
        }

        /// <summary>
        /// Given the row writes the required device name, model and port number.
        /// </summary>
        /// <param name="row"></param>
        /// <param name="deviceName"></param>
        /// <param name="modelName"></param>
        /// <param name="portNumber"></param>
        private void WriteRowHeader(int row, string deviceName, string modelName, string portNumber)
        {
            // The row header is right-aligned against X + width = 50 + 170 = 220, the left edge of
            // label column 1.
            float X = (float)PAGE_LEFTMARGIN;
            // Starts 15 points into the row. Three 15-point lines end at 15 + 45 = 60, inside the
            // 67-point row.
            float Y = LABEL_TOPMARGIN + 15 + (row - 1) * LABEL_HEIGHT;
            float width = ROWHEADER_WIDTH;
            float height = TEXT_HEIGHT;

            var deviceLabelFont = _headerFont;
            var stringSize = _gfx.MeasureString(deviceName, deviceLabelFont);
            // The device name is fitted to the 170-point header column one point at a time.
            while (stringSize.Width > width && deviceLabelFont.Size > 0)
            {
                deviceLabelFont = new XFont(_headerFont.FontFamily.Name, deviceLabelFont.Size - 1, _headerFont.Style);
                stringSize = _gfx.MeasureString(deviceName, deviceLabelFont);
            }

            // The path line is fitted on its own, so a long path does not shrink the device name,
            // or the reverse.
            var portFont = _headerFont;
            stringSize = _gfx.MeasureString(portNumber, portFont);
            while (stringSize.Width > width && portFont.Size > 0)
            {
                portFont = new XFont(_headerFont.FontFamily.Name, portFont.Size - 1, _headerFont.Style);
                stringSize = _gfx.MeasureString(portNumber, portFont);
            }

            //write row name
            var rect = new XRect(X + width - _gfx.MeasureString(deviceName, deviceLabelFont).Width, Y, _gfx.MeasureString(deviceName, deviceLabelFont).Width, height);
            // The rectangle's left edge is the right edge minus the text width, which right-aligns
            // each line even with TopLeft format.
            this._gfx.DrawString(deviceName, deviceLabelFont, this._headerTextBrush, rect, XStringFormats.TopLeft);
            // The model line is drawn at the header font size without fitting.
            rect = new XRect(X + width - _gfx.MeasureString(modelName, _headerFont).Width, Y + height, _gfx.MeasureString(modelName, _headerFont).Width, height);
            this._gfx.DrawString(modelName, this._headerFont, this._headerTextBrush, rect, XStringFormats.TopLeft);
            rect = new XRect(X + width - _gfx.MeasureString(portNumber, portFont).Width, Y + 2 * height, _gfx.MeasureString(portNumber, portFont).Width, height);
            this._gfx.DrawString(portNumber, portFont, this._headerTextBrush, rect, XStringFormats.TopLeft);
        }

        /// <summary>
        /// Write cutting instructions at the end of the document.
        /// </summary>
        private void WriteInstructions()
        {
            // if we are past 10 rows then add a new page for the instructions
            if (this._currentRow > MAX_ROWS_PER_PAGE - 1)
            {
                // No column headers here. AddNewPage resets _currentRow to 1, so the block starts
                // at Y = 30 + 67 = 97.
                this.AddNewPage(false);
            }

            // The value is 50, the same as PAGE_LEFTMARGIN.
            var X = LABEL_TOPMARGIN;
            // For a next free row c this is 47 points below the bottom of row c - 1: 30 + c * 67 -
            // (50 + (c - 1) * 67) = 47. X and Y are ints here.
            var Y = PAGE_TOPMARGIN + this._currentRow * LABEL_HEIGHT;
            // Used only for the title's rectangle.
            var width = 512;
            var height = TEXT_HEIGHT;

            #region instructions
            var exactCutLines = "Cutting Instructions:";
            var cutLines1 = "1.";
            var cutLines1Underline = "Cut";
            var cutLines1Remainder = "along lines as needed.";
            var safetyGoggles = "[safety goggles not included]";
            var cutLines2 = "2.";
            var cutLines2Underline = "Slip";
            var cutLines2Remainder = "paper behind the Lexan";
            var cutLines2Remainder2 = "window on a RAD of your choosing.";
            var cutLines3 = "3.";
            var cutLines3Underline = "Align";
            var cutLines3Remainder = "until it looks swell.";
            var cutLines4 = "4.";
            var cutLines4Underline = "Trim";
            var cutLines4Remainder = "the exposed edge";
            var cutLines4Remainder2 = "with an Exacto blade or box knife.  [Avoid placing such blades in your airplane carry-on baggage.]";
            var additionalInfo = "Additional info:";
            var paperSizeMetric1 = "•   Paper size once cut to fit (but trim in place, otherwise it's hard to align):";
            var paperSizeMetric2 = "0.96 inches by 0.96 inches";
            var paperSizeMetricRegion = "[in USA, Liberia and Myanmar]";
            var paperSizeSufficMetric = "24.5 mm by 24.5 mm";
            var paperSizeSufficMetricRegion = "[everywhere else]";
            var paperWeight = "•   Recommended paper weight: no more than 24 lb (90 g/m²) or caliper thickness no more than 5 mils (0.127 mm)";
            var color1 = "•   Ivory RAD color: Pantone 7500";
            var color2 = "•   Black is 100% black or none more black";
            var color3 = "•   White is 0% black";
            var fontModify = "•   To adjust fonts and colors: download and edit the Mongoose Microsoft Word Template found at http://www.elsalix.com/mongoose.html";
            #endregion

            #region Instruction fonts

            var boldFont = new XFont("Arial", 8, XFontStyle.Bold);
            // Same face as boldFont, kept separate for the underlined verb in each step.
            var innerFont = new XFont("Arial", 8, XFontStyle.Bold);
            var normalFont = new XFont("Arial", 8, XFontStyle.Regular);

            #endregion

            #region Instructions layout

            //write title
            _gfx.DrawString(exactCutLines, _headerFont, _headerTextBrush, new XRect(X, Y, width, height), XStringFormats.TopLeft);
            // The 2-point extra gap separates the title from step 1.
            Y += height + 2;

            //cutLines1
            _gfx.DrawString(cutLines1, boldFont, _headerTextBrush, new XRect(X + 8, Y, _gfx.MeasureString(cutLines1, boldFont).Width, height), XStringFormats.TopLeft);
            // Each step is laid out as the number at X + 8, the verb at X + 20, the rest 2 points
            // after the verb, and the bracketed tail 2 more points after that.
            _gfx.DrawString(cutLines1Underline, innerFont, _headerTextBrush, new XRect(X + 20, Y, _gfx.MeasureString(cutLines1Underline, innerFont).Width, height), XStringFormats.TopLeft);
            // The underline runs at Y + 8 across the verb's measured width, truncated to whole
            // points.
            _gfx.DrawLine(_headerTextPen, new Point(X + 20, Y + 8), new Point(X + 20 + (int)_gfx.MeasureString(cutLines1Underline, innerFont).Width, Y + 8));
            _gfx.DrawString(cutLines1Remainder, boldFont, _headerTextBrush, new XRect(X + 22 + _gfx.MeasureString(cutLines1Underline, innerFont).Width, Y, _gfx.MeasureString(cutLines1Remainder, boldFont).Width, height), XStringFormats.TopLeft);
            _gfx.DrawString(safetyGoggles, normalFont, _headerTextBrush, new XRect(X + 24 + _gfx.MeasureString(cutLines1Underline, innerFont).Width + _gfx.MeasureString(cutLines1Remainder, boldFont).Width, Y, _gfx.MeasureString(safetyGoggles, boldFont).Width, height), XStringFormats.TopLeft);
            Y += height;

            //cutLines2
            _gfx.DrawString(cutLines2, boldFont, _headerTextBrush, new XRect(X + 8, Y, _gfx.MeasureString(cutLines2, boldFont).Width, height), XStringFormats.TopLeft);
            _gfx.DrawString(cutLines2Underline, innerFont, _headerTextBrush, new XRect(X + 20, Y, _gfx.MeasureString(cutLines2Underline, innerFont).Width, height), XStringFormats.TopLeft);
            _gfx.DrawLine(_headerTextPen, new Point(X + 20, Y + 8), new Point(X + 20 + (int)_gfx.MeasureString(cutLines2Underline, innerFont).Width, Y + 8));
            _gfx.DrawString(cutLines2Remainder, boldFont, _headerTextBrush, new XRect(X + 22 + _gfx.MeasureString(cutLines2Underline, innerFont).Width, Y, _gfx.MeasureString(cutLines2Remainder, boldFont).Width, height), XStringFormats.TopLeft);
            _gfx.DrawString(cutLines2Remainder2, normalFont, _headerTextBrush, new XRect(X + 24 + _gfx.MeasureString(cutLines2Underline, innerFont).Width + _gfx.MeasureString(cutLines2Remainder, boldFont).Width, Y, _gfx.MeasureString(cutLines2Remainder2, boldFont).Width, height), XStringFormats.TopLeft);
            Y += height;

            //cutLines3
            _gfx.DrawString(cutLines3, boldFont, _headerTextBrush, new XRect(X + 8, Y, _gfx.MeasureString(cutLines3, boldFont).Width, height), XStringFormats.TopLeft);
            _gfx.DrawString(cutLines3Underline, innerFont, _headerTextBrush, new XRect(X + 20, Y, _gfx.MeasureString(cutLines3Underline, innerFont).Width, height), XStringFormats.TopLeft);
            _gfx.DrawLine(_headerTextPen, new Point(X + 20, Y + 8), new Point(X + 20 + (int)_gfx.MeasureString(cutLines3Underline, innerFont).Width, Y + 8));
            _gfx.DrawString(cutLines3Remainder, boldFont, _headerTextBrush, new XRect(X + 22 + _gfx.MeasureString(cutLines3Underline, innerFont).Width, Y, _gfx.MeasureString(cutLines3Remainder, boldFont).Width, height), XStringFormats.TopLeft);
            Y += height;

            //cutLines4
            _gfx.DrawString(cutLines4, boldFont, _headerTextBrush, new XRect(X + 8, Y, _gfx.MeasureString(cutLines4, boldFont).Width, height), XStringFormats.TopLeft);
            _gfx.DrawString(cutLines4Underline, innerFont, _headerTextBrush, new XRect(X + 20, Y, _gfx.MeasureString(cutLines4Underline, innerFont).Width, height), XStringFormats.TopLeft);
            _gfx.DrawLine(_headerTextPen, new Point(X + 20, Y + 8), new Point(X + 20 + (int)_gfx.MeasureString(cutLines4Underline, innerFont).Width, Y + 8));
            _gfx.DrawString(cutLines4Remainder, boldFont, _headerTextBrush, new XRect(X + 22 + _gfx.MeasureString(cutLines4Underline, innerFont).Width, Y, _gfx.MeasureString(cutLines4Remainder, boldFont).Width, height), XStringFormats.TopLeft);
            _gfx.DrawString(cutLines4Remainder2, normalFont, _headerTextBrush, new XRect(X + 24 + _gfx.MeasureString(cutLines4Underline, innerFont).Width + _gfx.MeasureString(cutLines4Remainder, boldFont).Width, Y, _gfx.MeasureString(cutLines4Remainder2, boldFont).Width, height), XStringFormats.TopLeft);
            // Y is an int, so the extra half line is truncated: 1.5 * 15 = 22.5 becomes 22.
            Y += (int)(1.5 * height);

            //write next title
            _gfx.DrawString(additionalInfo, _headerFont, _headerTextBrush, new XRect(X, Y, _gfx.MeasureString(additionalInfo, _headerFont).Width, 15), XStringFormats.TopLeft);
            // Same 2-point title gap as after the first title.
            Y += height + 2;

            //additionalInfo
            _gfx.DrawString(paperSizeMetric1, normalFont, _headerTextBrush, new XRect(X + 10, Y, _gfx.MeasureString(paperSizeMetric1, normalFont).Width, height), XStringFormats.TopLeft);
            Y += height;
            // Sizes start at X + 50 and regions at X + 210, so the two size lines line up in
            // columns.
            _gfx.DrawString(paperSizeMetric2, normalFont, _headerTextBrush, new XRect(X + 50, Y, _gfx.MeasureString(paperSizeMetric2, normalFont).Width, height), XStringFormats.TopLeft);
            _gfx.DrawString(paperSizeMetricRegion, normalFont, _headerTextBrush, new XRect(X + 210, Y, _gfx.MeasureString(paperSizeMetricRegion, normalFont).Width, height), XStringFormats.TopLeft);
            Y += height;
            _gfx.DrawString(paperSizeSufficMetric, normalFont, _headerTextBrush, new XRect(X + 50, Y, _gfx.MeasureString(paperSizeSufficMetric, normalFont).Width, height), XStringFormats.TopLeft);
            _gfx.DrawString(paperSizeSufficMetricRegion, normalFont, _headerTextBrush, new XRect(X + 210, Y, _gfx.MeasureString(paperSizeSufficMetricRegion, normalFont).Width, height), XStringFormats.TopLeft);
            Y += height;
            _gfx.DrawString(paperWeight, normalFont, _headerTextBrush, new XRect(X + 10, Y, _gfx.MeasureString(paperWeight, normalFont).Width, height), XStringFormats.TopLeft);
            Y += height;
            _gfx.DrawString(color1, normalFont, _headerTextBrush, new XRect(X + 10, Y, _gfx.MeasureString(color1, normalFont).Width, height), XStringFormats.TopLeft);
            Y += height;
            _gfx.DrawString(color2, normalFont, _headerTextBrush, new XRect(X + 10, Y, _gfx.MeasureString(color2, normalFont).Width, height), XStringFormats.TopLeft);
            Y += height;
            _gfx.DrawString(color3, normalFont, _headerTextBrush, new XRect(X + 10, Y, _gfx.MeasureString(color3, normalFont).Width, height), XStringFormats.TopLeft);
            Y += height;
            _gfx.DrawString(fontModify, normalFont, _headerTextBrush, new XRect(X + 10, Y, _gfx.MeasureString(fontModify, normalFont).Width, height), XStringFormats.TopLeft);

            #endregion
        }

        /// <summary>
        /// Checks to ensure filepath exists.  Normally this should never happen, but in the case that it does,
        /// increases robustness.
        /// </summary>
        /// <param name="filename"></param>
        private void CheckPath(string filename)
        {
            // check path
            string dirName = Path.GetDirectoryName(filename);
            // The filename must include a directory part. For a bare name, GetDirectoryName
            // returns an empty string, which Exists reports as missing and CreateDirectory rejects
            // with an exception.
            if (!Directory.Exists(dirName))
            {
                // Creates every missing parent directory too, and does nothing for ones that
                // already exist.
                Directory.CreateDirectory(dirName);
            }
        }
    }
}
