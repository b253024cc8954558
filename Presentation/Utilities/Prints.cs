/*
 * Lays out and prints order tickets and an itemised bill with System.Drawing.Printing, and lists
 * the installed printers. Each PrintComanda* method merges a Comanda's entries into PrintableItem
 * rows with a quantity and builds a PrintDocument for the printer named in SettingsManager. It
 * attaches a PrintPage handler that first calls PrintHeaderComanda, whose returned height tells
 * one of the PrintTableComanda overloads where to start the table, so the header must be drawn
 * first. PrintConto builds three merged row lists with money totals and draws them across pages;
 * the sections already printed and the running total live in variables captured by its handler, so
 * they carry from one page to the next. All layout advances a running y coordinate by measured
 * string heights.
 */
using DataAccessRemote.Objects;
using DataAccessRemote.Objects.Base;
using Presentation.Settings.Base;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;

namespace Presentation.Utilities;

/// <summary>
/// Static and without mutable fields: every piece of state lives in locals of one call, or in the
/// variables its PrintPage handler captures, so separate print calls do not share anything.
/// </summary>
public static class Prints
{
    /// <summary>
    /// Sans-serif face used by the order tickets (header and both table overloads); the bill uses
    /// FONT_NAME_TIMES throughout instead.
    /// </summary>
    const string FONT_NAME = "Calibri";
    const string FONT_NAME_TIMES = "Times New Roman";
    /// <summary>
    /// Used as all four margins of every PrintDocument built here. The bill also uses it to leave a
    /// gap of 2 * Margins below the business details, so changing it moves both.
    /// </summary>
    const int Margins = 5;
    /// <summary>
    /// Least height of the bill's item table, counted from the column header on the page where the
    /// beverage rows are drawn; a shorter table is padded with an empty bordered box.
    /// </summary>
    const int MinimumTableHeight = 150;
    /// <summary>
    /// Same padding rule for the flat table of the list overload of PrintTableComanda; the
    /// sectioned overload pads nothing.
    /// </summary>
    const int MinimumTableHeightOrder = 100;

    /// <summary>
    /// Draws the ticket heading from the top-left margin: date, ticket number, then either the IdT
    /// line or the take-away line with its optional details, then the Cam line when set. Returns
    /// Height as the absolute y below the last line, so it already contains Margins.Top. Width
    /// covers only the first two lines. The callers in this file read only Height, and
    /// PrintTableComanda adds Margins.Top to it again, so the table begins one top margin below the
    /// heading.
    /// </summary>
    public static SizeF PrintHeaderComanda(int DimensioneCaratteri, bool VisualizzaNomiTavoli, Comanda comanda, int NumeroStampa, PrintPageEventArgs e1)
    {
        // The date is read while the page is rendered, so each copy produced by a copy loop
        // carries the time at which that copy was drawn.
        var headerData = string.Format(Resources.Strings.DateFormat, DateTime.Now);
        var msDate = e1.Graphics.MeasureString(headerData, new Font(FONT_NAME, DimensioneCaratteri));
        e1.Graphics.DrawString(headerData, new Font(FONT_NAME, DimensioneCaratteri), new SolidBrush(Color.Black), new RectangleF(e1.PageSettings.Margins.Left, e1.PageSettings.Margins.Top, msDate.Width, msDate.Height));

        // The ticket label is measured in regular weight and the number in bold; the number is
        // placed at Left + msString.Width so it follows the label directly.
        var msString = e1.Graphics.MeasureString(Resources.Strings.UtilityPrint_PrintComanda_ComandaN, new Font(FONT_NAME, DimensioneCaratteri));
        var msNumeroStampa = e1.Graphics.MeasureString(NumeroStampa.ToString(), new Font(FONT_NAME, DimensioneCaratteri, FontStyle.Bold));

        e1.Graphics.DrawString(Resources.Strings.UtilityPrint_PrintComanda_ComandaN, new Font(FONT_NAME, DimensioneCaratteri), new SolidBrush(Color.Black), new RectangleF(e1.PageSettings.Margins.Left, e1.PageSettings.Margins.Top + msDate.Height, msString.Width, msString.Height));
        e1.Graphics.DrawString(NumeroStampa.ToString(), new Font(FONT_NAME, DimensioneCaratteri, FontStyle.Bold), new SolidBrush(Color.Black), new RectangleF(e1.PageSettings.Margins.Left + msString.Width, e1.PageSettings.Margins.Top + msDate.Height, msNumeroStampa.Width, msNumeroStampa.Height));
        // The second line advances by the bold number's height, not the label's. For example, with
        // top margin 5, date height 20 and number height 22, y becomes 47.
        var y = msDate.Height + e1.PageSettings.Margins.Top + msNumeroStampa.Height;

        SizeF msEtichetta;
        SizeF msValore;
        // A non-null IdT selects the table line, otherwise the take-away line is drawn. Both
        // branches assign msEtichetta and msValore, which the Cam line and the returned Width read
        // afterwards.
        if (comanda.C.IdT != null)
        {
            var msTavoloN = e1.Graphics.MeasureString(Resources.Strings.UtilityPrint_PrintComanda_TavoloN, new Font(FONT_NAME, DimensioneCaratteri));
            msEtichetta = msTavoloN;
            e1.Graphics.DrawString(Resources.Strings.UtilityPrint_PrintComanda_TavoloN, new Font(FONT_NAME, DimensioneCaratteri), new SolidBrush(Color.Black), new RectangleF(e1.PageSettings.Margins.Left, y, msTavoloN.Width, msTavoloN.Height));
            // The combined NumeroENome text is used only when the VisualizzaNomiTavoli setting is
            // on and comanda.C.T.N is not blank; otherwise the plain Num is printed.
            if (VisualizzaNomiTavoli && !string.IsNullOrWhiteSpace(comanda.C.T.N))
            {
                msValore = e1.Graphics.MeasureString(comanda.C.T.NumeroENome, new Font(FONT_NAME, DimensioneCaratteri, FontStyle.Bold));
                // The value column starts at Left plus the wider of the ticket label and this
                // label, so the value lines up with the ticket number above. For example, with
                // label widths 80 and 60 the value is drawn at Left + 80.
                e1.Graphics.DrawString(comanda.C.T.NumeroENome, new Font(FONT_NAME, DimensioneCaratteri, FontStyle.Bold), new SolidBrush(Color.Black), new RectangleF(e1.PageSettings.Margins.Left + Math.Max(msString.Width, msTavoloN.Width), y, msValore.Width, msValore.Height));
            }
            else
            {
                msValore = e1.Graphics.MeasureString(comanda.C.T.Num.ToString(), new Font(FONT_NAME, DimensioneCaratteri, FontStyle.Bold));
                e1.Graphics.DrawString(comanda.C.T.Num.ToString(), new Font(FONT_NAME, DimensioneCaratteri, FontStyle.Bold), new SolidBrush(Color.Black), new RectangleF(e1.PageSettings.Margins.Left + Math.Max(msString.Width, msTavoloN.Width), y, msValore.Width, msValore.Height));
            }
            // Advance by the taller of the label and the value, since the bold value may be
            // taller.
            y += Math.Max(msTavoloN.Height, msValore.Height);
        }
        else
        {
            var msAsportoPer = e1.Graphics.MeasureString(Resources.Strings.UtilityPrint_PrintComanda_AsportoPer, new Font(FONT_NAME, DimensioneCaratteri));
            // Measured bold, like every value on the heading, so the label and value fonts match
            // the table line.
            var msNomeAsporto = e1.Graphics.MeasureString(comanda.C.A.N, new Font(FONT_NAME, DimensioneCaratteri, FontStyle.Bold));
            msEtichetta = msAsportoPer;
            msValore = msNomeAsporto;
            e1.Graphics.DrawString(Resources.Strings.UtilityPrint_PrintComanda_AsportoPer, new Font(FONT_NAME, DimensioneCaratteri), new SolidBrush(Color.Black), new RectangleF(e1.PageSettings.Margins.Left, y, msAsportoPer.Width, msAsportoPer.Height));
            e1.Graphics.DrawString(comanda.C.A.N, new Font(FONT_NAME, DimensioneCaratteri, FontStyle.Bold), new SolidBrush(Color.Black), new RectangleF(e1.PageSettings.Margins.Left + Math.Max(msString.Width, msAsportoPer.Width), y, msNomeAsporto.Width, msNomeAsporto.Height));

            // After this, y sits below the take-away line, where the optional detail block begins.
            y += Math.Max(msAsportoPer.Height, msNomeAsporto.Height);

            //Orario
            var labelsOA = string.Empty;
            // Each present field appends a line to both strings at once, so label line k sits
            // beside value line k when the two blocks are drawn side by side. When O is empty,
            // both strings start with a newline and stay aligned with a blank first line.
            var infoOA = string.Empty;
            if (!string.IsNullOrEmpty(comanda.C.A.O))
            {
                labelsOA += Resources.Strings.WndTabletlblOraAsporto;
                infoOA += comanda.C.A.O;
            }
            if (!string.IsNullOrEmpty(comanda.C.A.T))
            {
                labelsOA += "\n" + Resources.Strings.WndTabletlblTelefonoAsporto;
                infoOA += "\n" + comanda.C.A.T;
            }
            if (!string.IsNullOrEmpty(comanda.C.A.In))
            {
                labelsOA += "\n" + Resources.Strings.WndTabletlblIndirizzoAsporto;
                infoOA += "\n" + comanda.C.A.In;
            }
            // The block is drawn only when labelsOA holds more than whitespace, which happens only
            // when at least one of O, T or In was non-empty.
            if (!string.IsNullOrWhiteSpace(labelsOA))
            {
                var msOra = e1.Graphics.MeasureString(labelsOA, new Font(FONT_NAME, DimensioneCaratteri));
                // Wrap width for the values: printable width minus both margins minus the label
                // block's width, truncated to int. For example, 280 - 5 - 5 - 70 gives 200.
                var maxWidth = (int)(e1.PageSettings.PrintableArea.Width - e1.PageSettings.Margins.Left - e1.PageSettings.Margins.Right - msOra.Width);
                // Measuring with the wrap width gives the height of the wrapped value text, which
                // can exceed the label block's height.
                var msContent = e1.Graphics.MeasureString(infoOA, new Font(FONT_NAME, DimensioneCaratteri, FontStyle.Bold), maxWidth);

                e1.Graphics.DrawString(labelsOA, new Font(FONT_NAME, DimensioneCaratteri), new SolidBrush(Color.Black), new RectangleF(e1.PageSettings.Margins.Left, y, msOra.Width, msOra.Height));
                // Same value column as the take-away name above, so the details line up under it.
                e1.Graphics.DrawString(infoOA, new Font(FONT_NAME, DimensioneCaratteri, FontStyle.Bold), new SolidBrush(Color.Black), new RectangleF(e1.PageSettings.Margins.Left + Math.Max(msString.Width, msAsportoPer.Width), y, msContent.Width, msContent.Height));

                // y moves past the taller of the two blocks, so the Cam line cannot overlap
                // wrapped values.
                y += Math.Max(msOra.Height, msContent.Height);
            }
        }

        //Cameriere
        if (!string.IsNullOrWhiteSpace(comanda.Cam))
        {
            // Skipped when Cam is blank. The label and wrap width follow the same scheme as the
            // take-away details.
            var msLabel = e1.Graphics.MeasureString(Resources.Strings.Cameriere, new Font(FONT_NAME, DimensioneCaratteri));
            var maxWidth = (int)(e1.PageSettings.PrintableArea.Width - e1.PageSettings.Margins.Left - e1.PageSettings.Margins.Right - msLabel.Width);
            var msContent = e1.Graphics.MeasureString(comanda.Cam, new Font(FONT_NAME, DimensioneCaratteri, FontStyle.Bold), maxWidth);

            e1.Graphics.DrawString(Resources.Strings.Cameriere, new Font(FONT_NAME, DimensioneCaratteri), new SolidBrush(Color.Black), new RectangleF(e1.PageSettings.Margins.Left, y, msLabel.Width, msLabel.Height));
            // The x position uses msEtichetta, the label of whichever branch ran above, so this
            // value sits in the same column as the table number or take-away name.
            e1.Graphics.DrawString(comanda.Cam, new Font(FONT_NAME, DimensioneCaratteri, FontStyle.Bold), new SolidBrush(Color.Black), new RectangleF(e1.PageSettings.Margins.Left + Math.Max(msString.Width, msEtichetta.Width), y, msContent.Width, msContent.Height));

            y += Math.Max(msLabel.Height, msContent.Height);
        }

        // Width ignores the detail and Cam lines. For example, ticket label 60 + number 10 = 70
        // against max(60, 50) + value 30 = 90 gives Width 90.
        return new SizeF()
        {
            Width = Math.Max(msString.Width + msNumeroStampa.Width, Math.Max(msString.Width, msEtichetta.Width) + msValore.Width),
            Height = y
        };
    }

    /// <summary>
    /// Draws a two-column table below the heading: quantity on the left, sized to the bold header
    /// text, and description taking the rest of the width between margins. Each row's height is
    /// that of its wrapped description. Rows are padded to MinimumTableHeightOrder, and the covers
    /// line follows when numeroCoperti is positive. HasMorePages is left untouched, so everything
    /// is laid out on the current page.
    /// </summary>
    public static void PrintTableComanda(int DimensioneCaratteri, List<PrintableItem> printableItems, PrintPageEventArgs e1, SizeF sizeHeader, int numeroCoperti)
    {
        var maxWidthTable = e1.PageSettings.PrintableArea.Width - e1.PageSettings.Margins.Left - e1.PageSettings.Margins.Right;
        var msHeaderQuantita = e1.Graphics.MeasureString(Resources.Strings.UtilityPrint_Print_HeaderQuantita, new Font(FONT_NAME, DimensioneCaratteri, FontStyle.Bold));
        float widthColumn1 = msHeaderQuantita.Width;
        // For example, printable width 280 with margins of 5 leaves 270; with a quantity header 40
        // wide, the description column gets 230.
        float widthColumn2 = maxWidthTable - widthColumn1;

        e1.Graphics.DrawString(Resources.Strings.UtilityPrint_Print_HeaderQuantita, new Font(FONT_NAME, DimensioneCaratteri, FontStyle.Bold), new SolidBrush(Color.Black), new RectangleF(e1.PageSettings.Margins.Left, e1.PageSettings.Margins.Top + sizeHeader.Height, widthColumn1, msHeaderQuantita.Height));
        e1.Graphics.DrawString(Resources.Strings.UtilityPrint_Print_HeaderDescrizione, new Font(FONT_NAME, DimensioneCaratteri, FontStyle.Bold), new SolidBrush(Color.Black), new RectangleF(e1.PageSettings.Margins.Left + widthColumn1, e1.PageSettings.Margins.Top + sizeHeader.Height, widthColumn2, msHeaderQuantita.Height));
        // Only an outer rectangle is drawn for the header and for each row, so no vertical line
        // separates the two columns.
        e1.Graphics.DrawRectangle(new Pen(new SolidBrush(Color.Black)), new Rectangle(e1.PageSettings.Margins.Left, (int)sizeHeader.Height + e1.PageSettings.Margins.Top, (int)maxWidthTable, (int)msHeaderQuantita.Height));
        var nextHeight = (int)sizeHeader.Height + e1.PageSettings.Margins.Top + (int)msHeaderQuantita.Height;
        // Remembers where the rows start, so the padding check below can measure the rows alone.
        var backupheight = nextHeight;
        foreach (var item in printableItems)
        {
            // The quantity cell is only one header line tall, so it stays on the first line of a
            // row whose description wraps onto several lines.
            e1.Graphics.DrawString(item.Quantita.ToString(), new Font(FONT_NAME, DimensioneCaratteri), new SolidBrush(Color.Black), new RectangleF(e1.PageSettings.Margins.Left, nextHeight, widthColumn1, msHeaderQuantita.Height));
            // Measuring at the description column's width gives the wrapped height. The (int)
            // casts below drop the fraction before nextHeight is advanced.
            var msDescrizione = e1.Graphics.MeasureString(item.Descrizione, new Font(FONT_NAME, DimensioneCaratteri), (int)widthColumn2);
            e1.Graphics.DrawString(item.Descrizione, new Font(FONT_NAME, DimensioneCaratteri), new SolidBrush(Color.Black), new RectangleF(e1.PageSettings.Margins.Left + widthColumn1, nextHeight, widthColumn2, msDescrizione.Height));
            e1.Graphics.DrawRectangle(new Pen(new SolidBrush(Color.Black)), new Rectangle(e1.PageSettings.Margins.Left, nextHeight, (int)maxWidthTable, (int)msDescrizione.Height));
            nextHeight += (int)msDescrizione.Height;
        }
        // For example, rows totalling 60 get an empty bordered box 40 tall, so the table ends 100
        // below the header. Rows of 100 or more get no box.
        if (nextHeight - backupheight < MinimumTableHeightOrder)
        {
            e1.Graphics.DrawRectangle(new Pen(new SolidBrush(Color.Black)), new Rectangle(e1.PageSettings.Margins.Left, nextHeight, (int)maxWidthTable, MinimumTableHeightOrder - (nextHeight - backupheight)));
            nextHeight += MinimumTableHeightOrder - (nextHeight - backupheight);
        }
        // Drawn under the table or its padding box. The label carries a trailing space, and the
        // bold number is placed right after the label's measured width.
        if (numeroCoperti > 0)
        {
            var msLabelNumeroCoperti = e1.Graphics.MeasureString(Resources.Strings.WndAmministrazione_Statistiche_LblNumeroCoperti + " ", new Font(FONT_NAME, DimensioneCaratteri));
            var msNumeroCoperti = e1.Graphics.MeasureString(numeroCoperti.ToString(), new Font(FONT_NAME, DimensioneCaratteri, FontStyle.Bold));

            e1.Graphics.DrawString(Resources.Strings.WndAmministrazione_Statistiche_LblNumeroCoperti + " ", new Font(FONT_NAME, DimensioneCaratteri), new SolidBrush(Color.Black), new RectangleF(e1.PageSettings.Margins.Left, nextHeight, msLabelNumeroCoperti.Width, msLabelNumeroCoperti.Height));
            e1.Graphics.DrawString(numeroCoperti.ToString(), new Font(FONT_NAME, DimensioneCaratteri, FontStyle.Bold), new SolidBrush(Color.Black), new RectangleF(e1.PageSettings.Margins.Left + msLabelNumeroCoperti.Width, nextHeight, msNumeroCoperti.Width, msNumeroCoperti.Height));
        }
    }

    /// <summary>
    /// Sectioned variant: it reads indices 0 to 2, so the array needs at least three lists. An
    /// empty list is skipped entirely. Each non-empty list gets a bold title of Uscita plus its
    /// 1-based number, its own column header and bordered rows. For example, lists with 2, 0 and 1
    /// rows print sections 1 and 3 only. There is no minimum-height padding here.
    /// </summary>
    public static void PrintTableComanda(int DimensioneCaratteri, List<PrintableItem>[] printableItems, PrintPageEventArgs e1, SizeF sizeHeader, int numeroCoperti)
    {
        var maxWidthTable = e1.PageSettings.PrintableArea.Width - e1.PageSettings.Margins.Left - e1.PageSettings.Margins.Right;
        var msHeaderQuantita = e1.Graphics.MeasureString(Resources.Strings.UtilityPrint_Print_HeaderQuantita, new Font(FONT_NAME, DimensioneCaratteri, FontStyle.Bold));
        float widthColumn1 = msHeaderQuantita.Width;
        float widthColumn2 = maxWidthTable - widthColumn1;
        // Starts at the heading's Height plus the top margin, matching the list overload.
        int nextHeight = (int)sizeHeader.Height + e1.PageSettings.Margins.Top;
        for (int i = 1; i <= 3; i++)
        {
            if (printableItems[i - 1].Count != 0)
            {
                // The number shown is the slot index plus one, which is the U value the callers
                // used to fill that slot.
                string labelHeaderSection = Resources.Strings.Uscita + " " + i.ToString();
                var msHeaderSection = e1.Graphics.MeasureString(labelHeaderSection, new Font(FONT_NAME, DimensioneCaratteri, FontStyle.Bold));
                e1.Graphics.DrawString(labelHeaderSection, new Font(FONT_NAME, DimensioneCaratteri, FontStyle.Bold), new SolidBrush(Color.Black), new RectangleF(e1.PageSettings.Margins.Left, nextHeight, msHeaderSection.Width, msHeaderSection.Height));
                nextHeight += (int)msHeaderSection.Height;
                e1.Graphics.DrawString(Resources.Strings.UtilityPrint_Print_HeaderQuantita, new Font(FONT_NAME, DimensioneCaratteri, FontStyle.Bold), new SolidBrush(Color.Black), new RectangleF(e1.PageSettings.Margins.Left, nextHeight, widthColumn1, msHeaderQuantita.Height));
                e1.Graphics.DrawString(Resources.Strings.UtilityPrint_Print_HeaderDescrizione, new Font(FONT_NAME, DimensioneCaratteri, FontStyle.Bold), new SolidBrush(Color.Black), new RectangleF(e1.PageSettings.Margins.Left + widthColumn1, nextHeight, widthColumn2, msHeaderQuantita.Height));
                e1.Graphics.DrawRectangle(new Pen(new SolidBrush(Color.Black)), new Rectangle(e1.PageSettings.Margins.Left, nextHeight, (int)maxWidthTable, (int)msHeaderQuantita.Height));
                // The column header is repeated inside each section, so nextHeight moves past both
                // the section title and the header before the rows.
                nextHeight += (int)msHeaderQuantita.Height;
                foreach (var item in printableItems[i - 1])
                {
                    e1.Graphics.DrawString(item.Quantita.ToString(), new Font(FONT_NAME, DimensioneCaratteri), new SolidBrush(Color.Black), new RectangleF(e1.PageSettings.Margins.Left, nextHeight, widthColumn1, msHeaderQuantita.Height));
                    var msDescrizione = e1.Graphics.MeasureString(item.Descrizione, new Font(FONT_NAME, DimensioneCaratteri), (int)widthColumn2);
                    e1.Graphics.DrawString(item.Descrizione, new Font(FONT_NAME, DimensioneCaratteri), new SolidBrush(Color.Black), new RectangleF(e1.PageSettings.Margins.Left + widthColumn1, nextHeight, widthColumn2, msDescrizione.Height));
                    e1.Graphics.DrawRectangle(new Pen(new SolidBrush(Color.Black)), new Rectangle(e1.PageSettings.Margins.Left, nextHeight, (int)maxWidthTable, (int)msDescrizione.Height));
                    nextHeight += (int)msDescrizione.Height;
                }
            }
        }
        // Placed after the last printed section, directly below its final row.
        if (numeroCoperti > 0)
        {
            var msLabelNumeroCoperti = e1.Graphics.MeasureString(Resources.Strings.WndAmministrazione_Statistiche_LblNumeroCoperti + " ", new Font(FONT_NAME, DimensioneCaratteri));
            var msNumeroCoperti = e1.Graphics.MeasureString(numeroCoperti.ToString(), new Font(FONT_NAME, DimensioneCaratteri, FontStyle.Bold));

            e1.Graphics.DrawString(Resources.Strings.WndAmministrazione_Statistiche_LblNumeroCoperti + " ", new Font(FONT_NAME, DimensioneCaratteri), new SolidBrush(Color.Black), new RectangleF(e1.PageSettings.Margins.Left, nextHeight, msLabelNumeroCoperti.Width, msLabelNumeroCoperti.Height));
            e1.Graphics.DrawString(numeroCoperti.ToString(), new Font(FONT_NAME, DimensioneCaratteri, FontStyle.Bold), new SolidBrush(Color.Black), new RectangleF(e1.PageSettings.Margins.Left + msLabelNumeroCoperti.Width, nextHeight, msNumeroCoperti.Width, msNumeroCoperti.Height));
        }
    }

    /// <summary>
    /// Merges comanda.CP into rows and prints them as a ticket, CopiePortate times. When no entry
    /// has a U other than 1, which includes an empty CP, a single flat table is printed. Otherwise
    /// entries are grouped into sections for U equal to 1, 2 and 3. Entries with any other U value
    /// appear in no section.
    /// </summary>
    public static void PrintComandaPortata(Comanda comanda, int NumeroStampa, int numeroCoperti)
    {
        // Font size is the configured size minus two when it is above 4. For example, 12 gives 10,
        // while 4 and 3 stay 4 and 3.
        var DimensioneCaratteri = (SettingsManager.StampeSetting.DimensioneCaratteri > 4) ? SettingsManager.StampeSetting.DimensioneCaratteri - 2 : SettingsManager.StampeSetting.DimensioneCaratteri;
        PrintDocument pdPortate = new PrintDocument();
        // A blank setting leaves the PrintDocument on the system default printer.
        if (!string.IsNullOrWhiteSpace(SettingsManager.StampantePortate))
            pdPortate.PrinterSettings.PrinterName = SettingsManager.StampantePortate;
        pdPortate.DefaultPageSettings.Margins = new Margins(Margins, Margins, Margins, Margins);
        // True when every entry has U == 1 or CP is empty; in the empty case the ticket shows only
        // the heading and a padded empty table.
        if (!comanda.CP.Where(o => o.U != 1).Any())
        {
            var consegnePortate = new List<ConsegnaPortata>();
            // OrderBy is a stable sort, so the second OrderBy decides the order and ties keep the
            // order from the first. The result is sorted by Po.TP.D, then by DescrizioneConNote
            // within equal D values.
            consegnePortate.AddRange(comanda.CP.OrderBy(o => o.DescrizioneConNote).OrderBy(o => o.Po.TP.D));
            var printableItems = new List<PrintableItem>();
            foreach (var consegnaPortata in consegnePortate)
            {
                // Entries merge only when both Po.I and DescrizioneConNote match. For example, two
                // plain entries and one with a note give two rows, with quantities 2 and 1. Each
                // lookup scans the rows built so far.
                if (printableItems.Where(o => o.Id == consegnaPortata.Po.I && o.Descrizione == consegnaPortata.DescrizioneConNote).Any())
                {
                    printableItems.Where(o => o.Id == consegnaPortata.Po.I && o.Descrizione == consegnaPortata.DescrizioneConNote).FirstOrDefault()!.Quantita++;
                    continue;
                }
                printableItems.Add(new PrintableItem
                {
                    Id = consegnaPortata.Po.I,
                    Quantita = 1,
                    Descrizione = consegnaPortata.DescrizioneConNote
                });
            }
            // The handler captures the row list, comanda and the font size. It runs once per
            // Print() call and never sets HasMorePages, so each call yields a single page.
            pdPortate.PrintPage += delegate (object sender1, PrintPageEventArgs e1)
            {
                var sizeHeader = PrintHeaderComanda(DimensioneCaratteri, SettingsManager.VarieSetting.VisualizzaNomiTavoli, comanda, NumeroStampa, e1);
                PrintTableComanda(DimensioneCaratteri, printableItems, e1, sizeHeader, numeroCoperti);
            };
        }
        else
        {
            // All three lists are created even when their group is empty, because the array
            // overload of PrintTableComanda reads every slot.
            List<PrintableItem>[] printableItems = new List<PrintableItem>[3];
            for (int i = 1; i <= 3; i++)
            {
                printableItems[i - 1] = new List<PrintableItem>();
                var consegnePortate = new List<ConsegnaPortata>();
                // Only entries whose U equals the section number go into slot i - 1, ordered by
                // Po.TP.D and then DescrizioneConNote, as in the flat case.
                consegnePortate.AddRange(comanda.CP.Where(o => o.U == i).OrderBy(o => o.DescrizioneConNote).OrderBy(o => o.Po.TP.D));
                // An empty group keeps its empty list, which the table then skips without a title.
                if (consegnePortate.Count == 0)
                    continue;
                foreach (var consegnaPortata in consegnePortate)
                {
                    if (printableItems[i - 1].Where(o => o.Id == consegnaPortata.Po.I && o.Descrizione == consegnaPortata.DescrizioneConNote).Any())
                    {
                        printableItems[i - 1].Where(o => o.Id == consegnaPortata.Po.I && o.Descrizione == consegnaPortata.DescrizioneConNote).FirstOrDefault()!.Quantita++;
                        continue;
                    }
                    printableItems[i - 1].Add(new PrintableItem
                    {
                        Id = consegnaPortata.Po.I,
                        Quantita = 1,
                        Descrizione = consegnaPortata.DescrizioneConNote
                    });
                }
            }
            pdPortate.PrintPage += delegate (object sender1, PrintPageEventArgs e1)
            {
                var sizeHeader = PrintHeaderComanda(DimensioneCaratteri, SettingsManager.VarieSetting.VisualizzaNomiTavoli, comanda, NumeroStampa, e1);
                // Overload resolution picks the array version here, so the sections are drawn
                // instead of the flat table.
                PrintTableComanda(DimensioneCaratteri, printableItems, e1, sizeHeader, numeroCoperti);
            };
        }

        try
        {
            // Each iteration is a separate print job that re-runs the handler. A CopiePortate of 0
            // or less prints nothing. An exception thrown by any copy stops the remaining copies
            // and is not reported to the caller.
            for (int i = 0; i < SettingsManager.StampeSetting.CopiePortate; i++)
            {
                pdPortate.Print();
            }
        }
        catch (Exception) { }
    }

    /// <summary>
    /// Same flow as PrintComandaPortata, applied to comanda.CPz with Pz, StampantePizze and
    /// CopiePizze: one flat table when no entry has a U other than 1, otherwise up to three
    /// sections by U.
    /// </summary>
    public static void PrintComandaPizza(Comanda comanda, int NumeroStampa, int numeroCoperti)
    {
        // Same font-size rule as the other prints: above 4, two points are removed.
        var DimensioneCaratteri = (SettingsManager.StampeSetting.DimensioneCaratteri > 4) ? SettingsManager.StampeSetting.DimensioneCaratteri - 2 : SettingsManager.StampeSetting.DimensioneCaratteri;
        PrintDocument pdPizze = new PrintDocument();
        if (!string.IsNullOrWhiteSpace(SettingsManager.StampantePizze))
            pdPizze.PrinterSettings.PrinterName = SettingsManager.StampantePizze;
        pdPizze.DefaultPageSettings.Margins = new Margins(Margins, Margins, Margins, Margins);
        if (!comanda.CPz.Where(o => o.U != 1).Any())
        {
            var consegnePizze = new List<ConsegnaPizza>();
            // Sorted by Pz.TP.D, then by DescrizioneConNote inside each D, since the later OrderBy
            // is stable.
            consegnePizze.AddRange(comanda.CPz.OrderBy(o => o.DescrizioneConNote).OrderBy(o => o.Pz.TP.D));
            var printableItems = new List<PrintableItem>();
            foreach (var consegnaPizza in consegnePizze)
            {
                // Merging matches Pz.I and DescrizioneConNote together, so a note on an otherwise
                // identical entry starts a new row.
                if (printableItems.Where(o => o.Id == consegnaPizza.Pz.I && o.Descrizione == consegnaPizza.DescrizioneConNote).Any())
                {
                    printableItems.Where(o => o.Id == consegnaPizza.Pz.I && o.Descrizione == consegnaPizza.DescrizioneConNote).FirstOrDefault()!.Quantita++;
                    continue;
                }
                printableItems.Add(new PrintableItem
                {
                    Id = consegnaPizza.Pz.I,
                    Quantita = 1,
                    Descrizione = consegnaPizza.DescrizioneConNote
                });
            }
            pdPizze.PrintPage += delegate (object sender1, PrintPageEventArgs e1)
            {
                var sizeHeader = PrintHeaderComanda(DimensioneCaratteri, SettingsManager.VarieSetting.VisualizzaNomiTavoli, comanda, NumeroStampa, e1);
                PrintTableComanda(DimensioneCaratteri, printableItems, e1, sizeHeader, numeroCoperti);
            };
        }
        else
        {
            // Three slots indexed by U - 1, all created even when empty, for the array overload.
            List<PrintableItem>[] printableItems = new List<PrintableItem>[3];
            for (int i = 1; i <= 3; i++)
            {
                printableItems[i - 1] = new List<PrintableItem>();
                var consegnePizze = new List<ConsegnaPizza>();
                consegnePizze.AddRange(comanda.CPz.Where(o => o.U == i).OrderBy(o => o.DescrizioneConNote).OrderBy(o => o.Pz.TP.D));
                if (consegnePizze.Count == 0)
                    continue;
                foreach (var consegnaPizza in consegnePizze)
                {
                    if (printableItems[i - 1].Where(o => o.Id == consegnaPizza.Pz.I && o.Descrizione == consegnaPizza.DescrizioneConNote).Any())
                    {
                        printableItems[i - 1].Where(o => o.Id == consegnaPizza.Pz.I && o.Descrizione == consegnaPizza.DescrizioneConNote).FirstOrDefault()!.Quantita++;
                        continue;
                    }
                    printableItems[i - 1].Add(new PrintableItem
                    {
                        Id = consegnaPizza.Pz.I,
                        Quantita = 1,
                        Descrizione = consegnaPizza.DescrizioneConNote
                    });
                }
            }
            pdPizze.PrintPage += delegate (object sender1, PrintPageEventArgs e1)
            {
                var sizeHeader = PrintHeaderComanda(DimensioneCaratteri, SettingsManager.VarieSetting.VisualizzaNomiTavoli, comanda, NumeroStampa, e1);
                PrintTableComanda(DimensioneCaratteri, printableItems, e1, sizeHeader, numeroCoperti);
            };
        }

        try
        {
            // Copy loop as for the dishes ticket: CopiePizze jobs, stopped silently by the first
            // exception.
            for (int i = 0; i < SettingsManager.StampeSetting.CopiePizze; i++)
            {
                pdPizze.Print();
            }
        }
        catch (Exception) { }
    }

    /// <summary>
    /// Prints a single flat ticket from comanda.CB with no grouping by U, sorted by B.TB.D and then
    /// DescrizioneConNote, and merged on B.I plus DescrizioneConNote. The list overload pads the
    /// table to MinimumTableHeightOrder.
    /// </summary>
    public static void PrintComandaBevanda(Comanda comanda, int NumeroStampa, int numeroCoperti)
    {
        var DimensioneCaratteri = (SettingsManager.StampeSetting.DimensioneCaratteri > 4) ? SettingsManager.StampeSetting.DimensioneCaratteri - 2 : SettingsManager.StampeSetting.DimensioneCaratteri;
        var consegneBevande = new List<ConsegnaBevanda>();
        consegneBevande.AddRange(comanda.CB.OrderBy(o => o.DescrizioneConNote).OrderBy(o => o.B.TB.D));
        var printableItems = new List<PrintableItem>();
        foreach (var consegnaBevanda in consegneBevande)
        {
            // As in the other tickets, a matching row only gains one in Quantita, while a new
            // combination of id and description adds a row starting at 1.
            if (printableItems.Where(o => o.Id == consegnaBevanda.B.I && o.Descrizione == consegnaBevanda.DescrizioneConNote).Any())
            {
                printableItems.Where(o => o.Id == consegnaBevanda.B.I && o.Descrizione == consegnaBevanda.DescrizioneConNote).FirstOrDefault()!.Quantita++;
                continue;
            }
            printableItems.Add(new PrintableItem
            {
                Id = consegnaBevanda.B.I,
                Quantita = 1,
                Descrizione = consegnaBevanda.DescrizioneConNote
            });
        }
        // Built after the rows are final, because the handler only reads the captured list.
        PrintDocument pdBevande = new PrintDocument();
        pdBevande.DefaultPageSettings.Margins = new Margins(Margins, Margins, Margins, Margins);
        if (!string.IsNullOrWhiteSpace(SettingsManager.StampanteBevande))
            pdBevande.PrinterSettings.PrinterName = SettingsManager.StampanteBevande;
        pdBevande.PrintPage += delegate (object sender1, PrintPageEventArgs e1)
        {
            var sizeHeader = PrintHeaderComanda(DimensioneCaratteri, SettingsManager.VarieSetting.VisualizzaNomiTavoli, comanda, NumeroStampa, e1);
            PrintTableComanda(DimensioneCaratteri, printableItems, e1, sizeHeader, numeroCoperti);
        };
        try
        {
            // CopieBevande controls the number of jobs; a value of 0 or less prints nothing.
            for (int i = 0; i < SettingsManager.StampeSetting.CopieBevande; i++)
            {
                pdBevande.Print();
            }
        }
        catch (Exception) { }
    }

    /// <summary>
    /// Prints the bill for every Com in Conto. Only entries whose P is false are collected, and
    /// they are merged into rows that carry a money Totale. The bill is drawn across as many pages
    /// as needed: dishes on the first page, pizzas and beverages deferred to a later page when they
    /// do not fit. The charges and the grand total come last. Errors from printing are shown to the
    /// user in a message box.
    /// </summary>
    public static void PrintConto(Conto Conto, byte[]? logo)
    {
        var DimensioneCaratteri = (SettingsManager.StampeSetting.DimensioneCaratteri > 4) ? SettingsManager.StampeSetting.DimensioneCaratteri - 2 : SettingsManager.StampeSetting.DimensioneCaratteri;
        var consegnePortate = new List<ConsegnaPortata>();
        // Entries from every Com are flattened, filtered on !P and sorted by Po.TP.D, then by Po.N
        // inside equal D values (stable OrderBy).
        consegnePortate.AddRange(Conto.Com.Where(o => o.CP.Count != 0).SelectMany(o => o.CP).Where(o => !o.P).OrderBy(a => a.Po.N).OrderBy(o => o.Po.TP.D));
        var consegneBevande = new List<ConsegnaBevanda>();
        consegneBevande.AddRange(Conto.Com.Where(o => o.CB.Count != 0).SelectMany(o => o.CB).Where(o => !o.P).OrderBy(a => a.B.N).OrderBy(o => o.B.TB.D));
        var consegnePizze = new List<ConsegnaPizza>();
        consegnePizze.AddRange(Conto.Com.Where(o => o.CPz.Count != 0).SelectMany(o => o.CPz).Where(o => !o.P).OrderBy(a => a.Pz.N).OrderBy(o => o.Pz.TP.D));
        var printableItemsPortate = new List<PrintableItem>();
        foreach (var consegnaPortata in consegnePortate)
        {
            // The bill merges on Descrizione, not DescrizioneConNote, so entries that differ only
            // by a note share a row. Totale accumulates the per-entry GetCosto. For example, two
            // matching entries costing 8.00 each give Quantita 2 and Totale 16.00.
            if (printableItemsPortate.Where(o => o.Id == consegnaPortata.Po.I && o.Descrizione == consegnaPortata.Descrizione).Any())
            {
                printableItemsPortate.Where(o => o.Id == consegnaPortata.Po.I && o.Descrizione == consegnaPortata.Descrizione).FirstOrDefault()!.Quantita++;
                printableItemsPortate.Where(o => o.Id == consegnaPortata.Po.I && o.Descrizione == consegnaPortata.Descrizione).FirstOrDefault()!.Totale += consegnaPortata.GetCosto(SettingsManager.VarieSetting.ScalaCostoIngrediente);
                continue;
            }
            printableItemsPortate.Add(new PrintableItem
            {
                Id = consegnaPortata.Po.I,
                Quantita = 1,
                Descrizione = consegnaPortata.Descrizione,
                Totale = consegnaPortata.GetCosto(SettingsManager.VarieSetting.ScalaCostoIngrediente)
            });
        }
        var printableItemsPizze = new List<PrintableItem>();
        foreach (var consegnaPizza in consegnePizze)
        {
            // Pizza rows follow the same merge rule, but GetCosto also receives the
            // PercentualeScontoPizzaBaby setting.
            if (printableItemsPizze.Where(o => o.Id == consegnaPizza.Pz.I && o.Descrizione == consegnaPizza.Descrizione).Any())
            {
                printableItemsPizze.Where(o => o.Id == consegnaPizza.Pz.I && o.Descrizione == consegnaPizza.Descrizione).FirstOrDefault()!.Quantita++;
                printableItemsPizze.Where(o => o.Id == consegnaPizza.Pz.I && o.Descrizione == consegnaPizza.Descrizione).FirstOrDefault()!.Totale += consegnaPizza.GetCosto(SettingsManager.VarieSetting.ScalaCostoIngrediente, SettingsManager.VarieSetting.PercentualeScontoPizzaBaby);
                continue;
            }
            printableItemsPizze.Add(new PrintableItem
            {
                Id = consegnaPizza.Pz.I,
                Quantita = 1,
                Descrizione = consegnaPizza.Descrizione,
                Totale = consegnaPizza.GetCosto(SettingsManager.VarieSetting.ScalaCostoIngrediente, SettingsManager.VarieSetting.PercentualeScontoPizzaBaby)
            });
        }
        var printableItemsBevande = new List<PrintableItem>();
        foreach (var consegnaBevanda in consegneBevande)
        {
            // Beverage rows merge on B.I alone and show B.N. Each entry adds B.C. For example,
            // three entries with C 2.50 make one row with Quantita 3 and Totale 7.50.
            if (printableItemsBevande.Where(o => o.Id == consegnaBevanda.B.I).Any())
            {
                printableItemsBevande.Where(o => o.Id == consegnaBevanda.B.I).FirstOrDefault()!.Quantita++;
                printableItemsBevande.Where(o => o.Id == consegnaBevanda.B.I).FirstOrDefault()!.Totale += consegnaBevanda.B.C;
                continue;
            }
            printableItemsBevande.Add(new PrintableItem
            {
                Id = consegnaBevanda.B.I,
                Quantita = 1,
                Descrizione = consegnaBevanda.B.N,
                Totale = consegnaBevanda.B.C
            });
        }
        // These flags are captured by the handler and persist across its calls for the pages of
        // the single Print() call. They record which sections are already on paper, so no section
        // is drawn twice.
        var portateGiaStampate = false;
        var pizzeGiaStampate = false;
        var bevandeGiaStampate = false;
        // Set when a section did not fit. On the next page that section is drawn without the fit
        // test, so a section taller than a page still gets printed.
        var secondoTentativoPizze = false;
        var secondoTentativoBevande = false;
        // Running sum of every drawn row's Totale, carried from page to page until the charges are
        // added.
        var totale = 0.00m;
        // The line total, kept the first time the charges are drawn, so none is applied twice.
        decimal? totaleRighe = null;
        PrintDocument pdConto = new PrintDocument();
        if (!string.IsNullOrWhiteSpace(SettingsManager.StampanteCassa))
            pdConto.PrinterSettings.PrinterName = SettingsManager.StampanteCassa;
        pdConto.DefaultPageSettings.Margins = new Margins(Margins, Margins, Margins, Margins);
        // Runs once per page. Every page repeats the logo, the business heading, the table or
        // take-away heading and the column header, then draws whichever sections are still
        // pending. The charges follow once all sections are done, and the handler finally decides
        // whether another page is needed.
        pdConto.PrintPage += delegate (object sender1, PrintPageEventArgs e1)
        {
            // Each page restarts layout at the top margin.
            int nextHeight = e1.PageSettings.Margins.Top;

            // A null logo is skipped. Otherwise the bytes returned by ImageUtility.ResizeImage for
            // the width between the margins are loaded and drawn at the image's own Width and
            // Height. Both the stream and the image are disposed at the end of this block.
            if (logo != null)
            {
                using MemoryStream logoStream = new MemoryStream(ImageUtility.ResizeImage(logo, (int)(e1.PageSettings.PrintableArea.Width - e1.PageSettings.Margins.Left - e1.PageSettings.Margins.Right)));
                using Image i = Image.FromStream(logoStream);
                e1.Graphics.DrawImage(i, new RectangleF(e1.PageSettings.Margins.Left, nextHeight, i.Width, i.Height));
                nextHeight += i.Height;
            }

            //Nome attività
            SizeF msRiga = new SizeF(0,0);
            // msRiga ends up holding the size of the last heading line drawn, and msInfoAsporto
            // the height of the take-away detail block. Both are added together once, after the
            // heading.
            SizeF msInfoAsporto = new SizeF(0,0);
            if (!string.IsNullOrWhiteSpace(SettingsManager.StampeSetting.NomeAttivita))
            {
                // Two points above the base size, bold italic, and centred on the full
                // PrintableArea width rather than on the width between margins.
                msRiga = e1.Graphics.MeasureString(SettingsManager.StampeSetting.NomeAttivita, new Font(FONT_NAME_TIMES, DimensioneCaratteri + 2, FontStyle.Bold | FontStyle.Italic));
                e1.Graphics.DrawString(SettingsManager.StampeSetting.NomeAttivita, new Font(FONT_NAME_TIMES, DimensioneCaratteri + 2, FontStyle.Bold | FontStyle.Italic), new SolidBrush(Color.Black), new RectangleF((e1.PageSettings.PrintableArea.Width - msRiga.Width) / 2, nextHeight, msRiga.Width, msRiga.Height));
                nextHeight += (int)msRiga.Height;

                //Indirizzo e telefono attività
                if (!string.IsNullOrWhiteSpace(SettingsManager.StampeSetting.IndirizzoAttivita))
                {
                    // Address and phone are two points smaller and appear only when NomeAttivita
                    // is set, since they sit inside that check.
                    msRiga = e1.Graphics.MeasureString(SettingsManager.StampeSetting.IndirizzoAttivita, new Font(FONT_NAME_TIMES, DimensioneCaratteri - 2, FontStyle.Italic));
                    e1.Graphics.DrawString(SettingsManager.StampeSetting.IndirizzoAttivita, new Font(FONT_NAME_TIMES, DimensioneCaratteri - 2, FontStyle.Italic), new SolidBrush(Color.Black), new RectangleF((e1.PageSettings.PrintableArea.Width - msRiga.Width) / 2, nextHeight, msRiga.Width, msRiga.Height));
                    nextHeight += (int)msRiga.Height;
                }

                if (!string.IsNullOrWhiteSpace(SettingsManager.StampeSetting.TelefonoAttivita))
                {
                    msRiga = e1.Graphics.MeasureString(Resources.Strings.WndTabletlblTelefonoAsporto + " " + SettingsManager.StampeSetting.TelefonoAttivita, new Font(FONT_NAME_TIMES, DimensioneCaratteri - 2, FontStyle.Italic));
                    e1.Graphics.DrawString(Resources.Strings.WndTabletlblTelefonoAsporto + " " + SettingsManager.StampeSetting.TelefonoAttivita, new Font(FONT_NAME_TIMES, DimensioneCaratteri - 2, FontStyle.Italic), new SolidBrush(Color.Black), new RectangleF((e1.PageSettings.PrintableArea.Width - msRiga.Width) / 2, nextHeight, msRiga.Width, msRiga.Height));
                    nextHeight += (int)msRiga.Height;
                }

                // Leaves a gap of 2 * Margins below the business details before the table or
                // take-away heading.
                nextHeight += 2 * Margins;
            }

            // A non-null IdT selects the table heading, otherwise a non-null IdA selects the
            // take-away heading. When both are null no heading is drawn, and msRiga keeps whatever
            // size it held before.
            if (Conto.IdT != null)
            {
                var msTavoloN = e1.Graphics.MeasureString(Resources.Strings.UtilityPrint_PrintComanda_TavoloN, new Font(FONT_NAME_TIMES, DimensioneCaratteri, FontStyle.Bold | FontStyle.Italic));
                msRiga = msTavoloN;
                SizeF msNumeroTavolo;
                if (SettingsManager.VarieSetting.VisualizzaNomiTavoli && !string.IsNullOrWhiteSpace(Conto.T.N))
                {
                    msNumeroTavolo = e1.Graphics.MeasureString(Conto.T.NumeroENome, new Font(FONT_NAME_TIMES, DimensioneCaratteri, FontStyle.Bold | FontStyle.Italic));
                    // Label and value are centred as a pair: the label goes at (W - labelW -
                    // valueW) / 2 and the value right after it. For example, with W 280, label 60
                    // and value 20, the label starts at 100 and the value at 160.
                    e1.Graphics.DrawString(Conto.T.NumeroENome, new Font(FONT_NAME_TIMES, DimensioneCaratteri, FontStyle.Bold | FontStyle.Italic), new SolidBrush(Color.Black), new RectangleF((e1.PageSettings.PrintableArea.Width - msTavoloN.Width - msNumeroTavolo.Width) / 2 + msTavoloN.Width, nextHeight, msNumeroTavolo.Width, msNumeroTavolo.Height));
                }
                else
                {
                    msNumeroTavolo = e1.Graphics.MeasureString(Conto.T.Num.ToString(), new Font(FONT_NAME_TIMES, DimensioneCaratteri, FontStyle.Bold | FontStyle.Italic));
                    e1.Graphics.DrawString(Conto.T.Num.ToString(), new Font(FONT_NAME_TIMES, DimensioneCaratteri, FontStyle.Bold | FontStyle.Italic), new SolidBrush(Color.Black), new RectangleF((e1.PageSettings.PrintableArea.Width - msTavoloN.Width - msNumeroTavolo.Width) / 2 + msTavoloN.Width, nextHeight, msNumeroTavolo.Width, msNumeroTavolo.Height));
                }
                e1.Graphics.DrawString(Resources.Strings.UtilityPrint_PrintComanda_TavoloN, new Font(FONT_NAME_TIMES, DimensioneCaratteri, FontStyle.Bold | FontStyle.Italic), new SolidBrush(Color.Black), new RectangleF((e1.PageSettings.PrintableArea.Width - msTavoloN.Width - msNumeroTavolo.Width) / 2, nextHeight, msTavoloN.Width, msTavoloN.Height));
            }
            else
            {
                if (Conto.IdA != null)
                {
                    var msAsportoPer = e1.Graphics.MeasureString(Resources.Strings.UtilityPrint_PrintComanda_AsportoPer, new Font(FONT_NAME_TIMES, DimensioneCaratteri, FontStyle.Italic));
                    var msNomeAsporto = e1.Graphics.MeasureString(Conto.A.N, new Font(FONT_NAME_TIMES, DimensioneCaratteri, FontStyle.Bold | FontStyle.Italic));
                    msRiga = msAsportoPer;
                    e1.Graphics.DrawString(Resources.Strings.UtilityPrint_PrintComanda_AsportoPer, new Font(FONT_NAME_TIMES, DimensioneCaratteri, FontStyle.Italic), new SolidBrush(Color.Black), new RectangleF((e1.PageSettings.PrintableArea.Width - msAsportoPer.Width - msNomeAsporto.Width) / 2, nextHeight, msAsportoPer.Width, msAsportoPer.Height));
                    e1.Graphics.DrawString(Conto.A.N, new Font(FONT_NAME_TIMES, DimensioneCaratteri, FontStyle.Bold | FontStyle.Italic), new SolidBrush(Color.Black), new RectangleF((e1.PageSettings.PrintableArea.Width - msAsportoPer.Width - msNomeAsporto.Width) / 2 + msAsportoPer.Width, nextHeight, msNomeAsporto.Width, msNomeAsporto.Height));

                    // Same paired-newline scheme as the ticket heading, so the detail labels and
                    // values line up line by line, here in a font two points smaller.
                    var labelsOA = string.Empty;
                    var infoOA = string.Empty;
                    if (!string.IsNullOrEmpty(Conto.A.O))
                    {
                        labelsOA += Resources.Strings.WndTabletlblOraAsporto;
                        infoOA += Conto.A.O;
                    }
                    if (!string.IsNullOrEmpty(Conto.A.T))
                    {
                        labelsOA += "\n" + Resources.Strings.WndTabletlblTelefonoAsporto;
                        infoOA += "\n" + Conto.A.T;
                    }
                    if (!string.IsNullOrEmpty(Conto.A.In))
                    {
                        labelsOA += "\n" + Resources.Strings.WndTabletlblIndirizzoAsporto;
                        infoOA += "\n" + Conto.A.In;
                    }
                    //Orario
                    if (!string.IsNullOrWhiteSpace(labelsOA))
                    {
                        var msOra = e1.Graphics.MeasureString(labelsOA, new Font(FONT_NAME_TIMES, DimensioneCaratteri - 2, FontStyle.Italic));
                        var maxWidth = (int)(e1.PageSettings.PrintableArea.Width - e1.PageSettings.Margins.Left - e1.PageSettings.Margins.Right - msOra.Width);
                        var msContent = e1.Graphics.MeasureString(infoOA, new Font(FONT_NAME_TIMES, DimensioneCaratteri - 2, FontStyle.Bold | FontStyle.Italic), maxWidth);
                        msInfoAsporto = msContent;

                        // nextHeight has not yet moved past the take-away line, so the block is
                        // drawn one heading line lower. The values start at Left plus the
                        // take-away label's width.
                        e1.Graphics.DrawString(labelsOA, new Font(FONT_NAME_TIMES, DimensioneCaratteri - 2, FontStyle.Italic), new SolidBrush(Color.Black), new RectangleF(e1.PageSettings.Margins.Left, nextHeight + msAsportoPer.Height, msOra.Width, msOra.Height));
                        e1.Graphics.DrawString(infoOA, new Font(FONT_NAME_TIMES, DimensioneCaratteri - 2, FontStyle.Bold | FontStyle.Italic), new SolidBrush(Color.Black), new RectangleF(e1.PageSettings.Margins.Left + msAsportoPer.Width, nextHeight + msAsportoPer.Height, msContent.Width, msContent.Height));
                    }
                }
            }

            // A single advance past the heading and the optional detail block, which is why both
            // sizes were kept aside.
            nextHeight += (int)msRiga.Height + (int)msInfoAsporto.Height;

            var maxWidthTable = e1.PageSettings.PrintableArea.Width - e1.PageSettings.Margins.Left - e1.PageSettings.Margins.Right;
            var msHeaderQuantita = e1.Graphics.MeasureString(Resources.Strings.UtilityPrint_Print_HeaderQuantita, new Font(FONT_NAME_TIMES, DimensioneCaratteri, FontStyle.Bold | FontStyle.Italic));
            var msHeaderTotale = e1.Graphics.MeasureString(Resources.Strings.UtilityPrint_Print_HeaderTotale, new Font(FONT_NAME_TIMES, DimensioneCaratteri, FontStyle.Bold | FontStyle.Italic));
            // The total column is 1.5 times its header text and the name column gets the rest. For
            // example, with 270 available, a quantity header 40 wide and a total header 40 wide,
            // the columns are 170, 40 and 60.
            var widthColumnTotal = msHeaderTotale.Width * 1.5f;
            var widthColumnQuantita = msHeaderQuantita.Width;
            var widthColumnName = maxWidthTable - msHeaderQuantita.Width - widthColumnTotal;

            e1.Graphics.DrawString(Resources.Strings.UtilityPrint_Print_HeaderDescrizione, new Font(FONT_NAME_TIMES, DimensioneCaratteri, FontStyle.Bold | FontStyle.Italic), new SolidBrush(Color.Black), new RectangleF(e1.PageSettings.Margins.Left, nextHeight, widthColumnName, msHeaderQuantita.Height));
            e1.Graphics.DrawString(Resources.Strings.UtilityPrint_Print_HeaderQuantita, new Font(FONT_NAME_TIMES, DimensioneCaratteri, FontStyle.Bold | FontStyle.Italic), new SolidBrush(Color.Black), new RectangleF(e1.PageSettings.Margins.Left + widthColumnName, nextHeight, widthColumnQuantita, msHeaderQuantita.Height));
            e1.Graphics.DrawString(Resources.Strings.UtilityPrint_Print_HeaderTotale, new Font(FONT_NAME_TIMES, DimensioneCaratteri, FontStyle.Bold | FontStyle.Italic), new SolidBrush(Color.Black), new RectangleF(e1.PageSettings.Margins.Left + widthColumnName + widthColumnQuantita, nextHeight, widthColumnTotal, msHeaderQuantita.Height));
            e1.Graphics.DrawRectangle(new Pen(new SolidBrush(Color.Black)), new Rectangle(e1.PageSettings.Margins.Left, nextHeight, (int)maxWidthTable, (int)msHeaderQuantita.Height));
            nextHeight += (int)msHeaderQuantita.Height;

            // Reset on every page, so the minimum-height padding measures only the rows on the
            // page where it is applied.
            var backupheight = nextHeight;

            // Dish rows are drawn with no fit test and only on the first page, because the flag is
            // set right after them.
            if (!portateGiaStampate)
            {
                foreach (var item in printableItemsPortate)
                {
                    totale += item.Totale;
                    var msDescrizione = e1.Graphics.MeasureString(item.Descrizione, new Font(FONT_NAME_TIMES, DimensioneCaratteri, FontStyle.Italic), (int)widthColumnName);

                    e1.Graphics.DrawString(item.Descrizione, new Font(FONT_NAME_TIMES, DimensioneCaratteri, FontStyle.Italic), new SolidBrush(Color.Black), new RectangleF(e1.PageSettings.Margins.Left, nextHeight, widthColumnName, msDescrizione.Height));
                    e1.Graphics.DrawString(item.Quantita.ToString(), new Font(FONT_NAME_TIMES, DimensioneCaratteri, FontStyle.Italic), new SolidBrush(Color.Black), new RectangleF(e1.PageSettings.Margins.Left + widthColumnName, nextHeight, widthColumnQuantita, msDescrizione.Height));
                    // The amount is printed with decimal.ToString() in the current culture,
                    // followed by the Valuta setting.
                    e1.Graphics.DrawString(item.Totale.ToString() + " " + SettingsManager.VarieSetting.Valuta, new Font(FONT_NAME_TIMES, DimensioneCaratteri, FontStyle.Italic), new SolidBrush(Color.Black), new RectangleF(e1.PageSettings.Margins.Left + widthColumnName + widthColumnQuantita, nextHeight, widthColumnTotal, msDescrizione.Height));
                    e1.Graphics.DrawRectangle(new Pen(new SolidBrush(Color.Black)), new Rectangle(e1.PageSettings.Margins.Left, nextHeight, (int)maxWidthTable, (int)msDescrizione.Height));
                    nextHeight += (int)msDescrizione.Height;
                }
                portateGiaStampate = true;
            }

            if (!pizzeGiaStampate)
            {
                // Projected y after all pizza rows, found by measuring each row exactly as it
                // would be drawn.
                var pizzaHeightRequested = nextHeight;
                foreach (var item in printableItemsPizze)
                {
                    var msDescrizione = e1.Graphics.MeasureString(item.Descrizione, new Font(FONT_NAME_TIMES, DimensioneCaratteri, FontStyle.Italic), (int)widthColumnName);
                    pizzaHeightRequested += (int)msDescrizione.Height;
                }

                // Draws the pizza rows when they end above MarginBounds.Height, or when they were
                // deferred once already. For example, after dishes at y 700 and pizza rows needing
                // 400 on a 1000-high area, they are deferred to the next page.
                if (pizzaHeightRequested < e1.MarginBounds.Height || secondoTentativoPizze)
                {
                    foreach (var item in printableItemsPizze)
                    {
                        totale += item.Totale;
                        var msDescrizione = e1.Graphics.MeasureString(item.Descrizione, new Font(FONT_NAME_TIMES, DimensioneCaratteri, FontStyle.Italic), (int)widthColumnName);

                        e1.Graphics.DrawString(item.Descrizione, new Font(FONT_NAME_TIMES, DimensioneCaratteri, FontStyle.Italic), new SolidBrush(Color.Black), new RectangleF(e1.PageSettings.Margins.Left, nextHeight, widthColumnName, msDescrizione.Height));
                        e1.Graphics.DrawString(item.Quantita.ToString(), new Font(FONT_NAME_TIMES, DimensioneCaratteri, FontStyle.Italic), new SolidBrush(Color.Black), new RectangleF(e1.PageSettings.Margins.Left + widthColumnName, nextHeight, widthColumnQuantita, msDescrizione.Height));
                        e1.Graphics.DrawString(item.Totale.ToString() + " " + SettingsManager.VarieSetting.Valuta, new Font(FONT_NAME_TIMES, DimensioneCaratteri, FontStyle.Italic), new SolidBrush(Color.Black), new RectangleF(e1.PageSettings.Margins.Left + widthColumnName + widthColumnQuantita, nextHeight, widthColumnTotal, msDescrizione.Height));
                        e1.Graphics.DrawRectangle(new Pen(new SolidBrush(Color.Black)), new Rectangle(e1.PageSettings.Margins.Left, nextHeight, (int)maxWidthTable, (int)msDescrizione.Height));
                        nextHeight += (int)msDescrizione.Height;
                    }
                    pizzeGiaStampate = true;
                }
                else
                {
                    // Deferring the pizzas also holds back the beverages, because the beverage
                    // block needs pizzeGiaStampate. HasMorePages then becomes true.
                    secondoTentativoPizze = true;
                }
            }

            // Beverages are only drawn after the pizzas, which keeps the bill order dishes,
            // pizzas, beverages even across pages.
            if (pizzeGiaStampate && !bevandeGiaStampate)
            {
                var bevandaHeightRequested = nextHeight;
                foreach (var item in printableItemsBevande)
                {
                    var msDescrizione = e1.Graphics.MeasureString(item.Descrizione, new Font(FONT_NAME_TIMES, DimensioneCaratteri, FontStyle.Italic), (int)widthColumnName);
                    bevandaHeightRequested += (int)msDescrizione.Height;
                }

                if (bevandaHeightRequested < e1.MarginBounds.Height || secondoTentativoBevande)
                {
                    foreach (var item in printableItemsBevande)
                    {
                        totale += item.Totale;
                        var msDescrizione = e1.Graphics.MeasureString(item.Descrizione, new Font(FONT_NAME_TIMES, DimensioneCaratteri, FontStyle.Italic), (int)widthColumnName);

                        e1.Graphics.DrawString(item.Descrizione, new Font(FONT_NAME_TIMES, DimensioneCaratteri, FontStyle.Italic), new SolidBrush(Color.Black), new RectangleF(e1.PageSettings.Margins.Left, nextHeight, widthColumnName, msDescrizione.Height));
                        e1.Graphics.DrawString(item.Quantita.ToString(), new Font(FONT_NAME_TIMES, DimensioneCaratteri, FontStyle.Italic), new SolidBrush(Color.Black), new RectangleF(e1.PageSettings.Margins.Left + widthColumnName, nextHeight, widthColumnQuantita, msDescrizione.Height));
                        e1.Graphics.DrawString(item.Totale.ToString() + " " + SettingsManager.VarieSetting.Valuta, new Font(FONT_NAME_TIMES, DimensioneCaratteri, FontStyle.Italic), new SolidBrush(Color.Black), new RectangleF(e1.PageSettings.Margins.Left + widthColumnName + widthColumnQuantita, nextHeight, widthColumnTotal, msDescrizione.Height));
                        e1.Graphics.DrawRectangle(new Pen(new SolidBrush(Color.Black)), new Rectangle(e1.PageSettings.Margins.Left, nextHeight, (int)maxWidthTable, (int)msDescrizione.Height));
                        nextHeight += (int)msDescrizione.Height;
                    }
                    // For example, if the rows on this page measure 90, an empty box 60 tall is
                    // added so the table reaches 150.
                    if (nextHeight - backupheight < MinimumTableHeight)
                    {
                        e1.Graphics.DrawRectangle(new Pen(new SolidBrush(Color.Black)), new Rectangle(e1.PageSettings.Margins.Left, nextHeight, (int)maxWidthTable, MinimumTableHeight - (nextHeight - backupheight)));
                        nextHeight += MinimumTableHeight - (nextHeight - backupheight);
                    }
                    bevandeGiaStampate = true;
                }
                else
                {
                    // Beverages that do not fit move to the next page, where they are drawn
                    // without the fit test.
                    secondoTentativoBevande = true;
                }
            }

            // Charges and the grand total are printed on the page where every section has been
            // drawn, so `totale` already holds every line amount, and again on the next page when
            // they ran past this one, starting once more from the line total.
            if (portateGiaStampate & pizzeGiaStampate & bevandeGiaStampate)
            {
                totaleRighe ??= totale;
                totale = totaleRighe.Value;
                // The IdT charges are computed on the line total before Sovr and Sc are applied,
                // so neither of those affects the service amount.
                if (Conto.IdT != null)
                {
                    if (SettingsManager.CopertoServizioSetting.ServizioAttivo)
                    {
                        // Rounded to two decimals with Math.Round's default midpoint-to-even rule.
                        // For example, 45.50 at 10 gives 4.55, and 12.25 at 10 gives 1.225, which
                        // rounds to 1.22.
                        var importoServizio = Math.Round(totale * SettingsManager.CopertoServizioSetting.PercentualeServizio / 100, 2);
                        totale += importoServizio;
                        var msServizio = e1.Graphics.MeasureString(Resources.Strings.UtilityPrint_PrintConto_Servizio + " " + importoServizio.ToString() + " " + SettingsManager.VarieSetting.Valuta, new Font(FONT_NAME_TIMES, DimensioneCaratteri, FontStyle.Italic), (int)maxWidthTable);
                        e1.Graphics.DrawString(Resources.Strings.UtilityPrint_PrintConto_Servizio + " " + importoServizio.ToString() + " " + SettingsManager.VarieSetting.Valuta, new Font(FONT_NAME_TIMES, DimensioneCaratteri, FontStyle.Italic), new SolidBrush(Color.Black), new RectangleF(e1.PageSettings.Margins.Left, nextHeight, maxWidthTable, msServizio.Height));
                        nextHeight += (int)msServizio.Height;
                    }

                    if (SettingsManager.CopertoServizioSetting.CopertoAttivo)
                    {
                        // The count of Cop entries with P false, times CostoCoperto. For example,
                        // 3 × 2.00 adds 6.00. The count is recomputed for the printed label.
                        var costoCoperti = Conto.Cop.Where(o => !o.P).Count() * SettingsManager.CopertoServizioSetting.CostoCoperto;
                        totale += costoCoperti;
                        var msCoperto = e1.Graphics.MeasureString(Resources.Strings.UtilityPrint_PrintConto_Coperto + " " + Conto.Cop.Where(o => !o.P).Count().ToString() + " " + costoCoperti.ToString() + " " + SettingsManager.VarieSetting.Valuta, new Font(FONT_NAME_TIMES, DimensioneCaratteri, FontStyle.Italic), (int)maxWidthTable);
                        e1.Graphics.DrawString(Resources.Strings.UtilityPrint_PrintConto_Coperto + " " + Conto.Cop.Where(o => !o.P).Count().ToString() + " " + costoCoperti.ToString() + " " + SettingsManager.VarieSetting.Valuta, new Font(FONT_NAME_TIMES, DimensioneCaratteri, FontStyle.Italic), new SolidBrush(Color.Black), new RectangleF(e1.PageSettings.Margins.Left, nextHeight, maxWidthTable, msCoperto.Height));
                        nextHeight += (int)msCoperto.Height;
                    }
                }

                if (Conto.Sovr != null)
                {
                    // Sovr is added for table and take-away bills alike, after the IdT charges.
                    totale += (decimal)Conto.Sovr;

                    var msSovrapprezzo = e1.Graphics.MeasureString(Conto.DSovr + ": " + Conto.Sovr.ToString() + " " + SettingsManager.VarieSetting.Valuta, new Font(FONT_NAME_TIMES, DimensioneCaratteri, FontStyle.Italic), (int)maxWidthTable);
                    e1.Graphics.DrawString(Conto.DSovr + ": " + Conto.Sovr.ToString() + " " + SettingsManager.VarieSetting.Valuta, new Font(FONT_NAME_TIMES, DimensioneCaratteri, FontStyle.Italic), new SolidBrush(Color.Black), new RectangleF(e1.PageSettings.Margins.Left, nextHeight, maxWidthTable, msSovrapprezzo.Height));
                    nextHeight += (int)msSovrapprezzo.Height;
                }
                if (Conto.Sc != null)
                {
                    // Sc is subtracted but the total is kept from going negative. For example,
                    // 10.00 with Sc 15.00 prints a total of 0, while the Sc line still shows the
                    // full 15.00.
                    if (totale > (decimal)Conto.Sc)
                        totale -= (decimal)Conto.Sc;
                    else
                        totale = decimal.Zero;

                    var msSconto = e1.Graphics.MeasureString(Resources.Strings.WndMostraContoSconto + "\t-" + Conto.Sc.ToString() + " " + SettingsManager.VarieSetting.Valuta, new Font(FONT_NAME_TIMES, DimensioneCaratteri, FontStyle.Italic), (int)maxWidthTable);
                    e1.Graphics.DrawString(Resources.Strings.WndMostraContoSconto + "\t-" + Conto.Sc.ToString() + " " + SettingsManager.VarieSetting.Valuta, new Font(FONT_NAME_TIMES, DimensioneCaratteri, FontStyle.Italic), new SolidBrush(Color.Black), new RectangleF(e1.PageSettings.Margins.Left, nextHeight, maxWidthTable, msSconto.Height));
                    nextHeight += (int)msSconto.Height;
                }
                // The leading newline leaves a blank line above the total, which is printed two
                // points larger in bold italic with a tab after the label.
                var msTotale = e1.Graphics.MeasureString("\n" + Resources.Strings.UtilityPrint_PrintConto_Totale + "\t" + totale.ToString() + " " + SettingsManager.VarieSetting.Valuta, new Font(FONT_NAME_TIMES, DimensioneCaratteri + 2, FontStyle.Bold | FontStyle.Italic), (int)maxWidthTable);
                e1.Graphics.DrawString("\n" + Resources.Strings.UtilityPrint_PrintConto_Totale + "\t" + totale.ToString() + " " + SettingsManager.VarieSetting.Valuta, new Font(FONT_NAME_TIMES, DimensioneCaratteri + 2, FontStyle.Bold | FontStyle.Italic), new SolidBrush(Color.Black), new RectangleF(e1.PageSettings.Margins.Left, nextHeight, maxWidthTable, msTotale.Height));
                nextHeight += (int)msTotale.Height;

                // Centred under the total, showing the time at which this page was rendered.
                var headerData = string.Format(Resources.Strings.DateFormat, DateTime.Now);
                var msDate = e1.Graphics.MeasureString(headerData, new Font(FONT_NAME_TIMES, DimensioneCaratteri, FontStyle.Italic));
                e1.Graphics.DrawString(headerData, new Font(FONT_NAME_TIMES, DimensioneCaratteri, FontStyle.Italic), new SolidBrush(Color.Black), new RectangleF((e1.PageSettings.PrintableArea.Width - msDate.Width) / 2, nextHeight, msDate.Width, msDate.Height));
                nextHeight += (int)msDate.Height;
            }

            // Another page is requested when the content ran past MarginBounds.Height, or when
            // pizzas or beverages are still pending. For example, a deferred pizza section makes
            // this true, and so does an overflow on the last page, which yields one more page with
            // the heading and totals only.
            e1.HasMorePages = nextHeight > e1.MarginBounds.Height || (!pizzeGiaStampate || !bevandeGiaStampate);
        };
        try
        {
            // Print() is called once, so the captured flags start false for this bill. Any
            // exception is shown in a WPF message box with its message and the Attenzione caption.
            pdConto.Print();
        }
        catch (Exception ex)
        {
            System.Windows.MessageBox.Show(ex.Message, Resources.Strings.Attenzione, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
        }
    }

    /// <summary>
    /// Returns the names of the installed printers as a new list, sorted with the default
    /// culture-sensitive string comparison. The list is empty when no printer is installed.
    /// </summary>
    public static List<string> GetPrinters()
    {
        List<string> stampanti = new List<string>();

        foreach (var item in PrinterSettings.InstalledPrinters)
        {
            // Each entry of InstalledPrinters is a printer name, taken here as a string.
            stampanti.Add(item!.ToString()!);
        }

        List<string> stampantiOrdinate = new List<string>();

        stampantiOrdinate.AddRange(stampanti.OrderBy(o => o));
        return stampantiOrdinate;
    }

    /// <summary>
    /// A new PrinterSettings starts out on the system default printer, so its PrinterName is that
    /// printer's name.
    /// </summary>
    public static string GetDefaultPrinter()
    {
        return new PrinterSettings().PrinterName;
    }
}
