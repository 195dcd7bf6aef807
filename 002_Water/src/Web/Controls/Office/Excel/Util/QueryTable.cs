/*
 * Generates Visual Basic–style script text that drives Excel for one sheet. The script imports
 * tab-delimited data from a URL as a text query table, sets styles and formats for its rows and
 * columns, writes footer or summary formulas, and builds a pivot table over the imported range.
 * Script variables are named from the sheet number. CreateQueryTable's script assigns the
 * row-count variable that every later fragment reads at run time, so its output must come first.
 * The start row and column are copied from the sheet and can be changed through Row and Col before
 * later fragments are generated.
 */
using System;
using System.Text;

using System.Linq;

namespace Water.Web.Controls.Office.Excel.Util
{
	public class QueryTable
	{
		private const string VAR_NAME_PREFEX="qt";
		private const string VAR_COUNT_PREFEX="count";
		private Sheet sheet;
		private int sheetNum;
		private string var_name;
		private string var_count;
		private int row;
		private int col;

		public QueryTable(int sheetNum, Sheet sheet)
		{
			this.sheetNum=sheetNum;
			this.sheet=sheet;
			// Sheet 2 gives the variables qt2 and count2, so fragments for several sheets can
			// share one script.
			this.var_name=VAR_NAME_PREFEX+this.sheetNum;
			this.var_count=VAR_COUNT_PREFEX+this.sheetNum;
			this.row=sheet.Row;
			this.col=sheet.Col;
		}

		internal int SheetNum
		{
			get{return this.sheetNum;}
		}

		internal string VarName
		{
			get{return this.var_name;}
		}

		internal string VarCount
		{
			get{return this.var_count;}
			set{var_count=value;}
		}

		internal int Row
		{
			get{return this.row;}
			set{this.row = value;}
		}

		internal int Col
		{
			get{return this.col;}
			set{this.col = value;}
		}

		//创建数据导入区，返回所有记录数
		public string CreateQueryTable(string url, string dataTypes)
		{
			StringBuilder sb=new StringBuilder();
			// The query table is anchored at the sheet's start cell.
			string cellName=Util.GetCellName(this.row, this.col);
			sb.Append("\nversion = CDbl(Excel.Version)\n");
			sb.Append("Set "+this.var_name+"= Excel.ActiveSheet.QueryTables.Add(\"TEXT;"+url+"\",Excel.ActiveSheet." +cellName+")\n");
			sb.Append("With "+this.var_name+"\n");
			sb.Append("    .FieldNames = True\n");
			sb.Append("    .RowNumbers = False\n");
			sb.Append("    .FillAdjacentFormulas = False\n");
			sb.Append("    .PreserveFormatting = True\n");
			sb.Append("    .RefreshOnFileOpen = False\n");
			sb.Append("    .RefreshStyle = 1\n");
			sb.Append("    .SavePassword = False\n");
			sb.Append("    .SaveData = True\n");
			sb.Append("    .AdjustColumnWidth = True\n");
			sb.Append("    .RefreshPeriod = 0\n");
			sb.Append("    .TextFilePromptOnRefresh = False \n");
			sb.Append("    If Version<10 then \n");
			sb.Append("        .TextFilePlatform = 2 \n");
			sb.Append("    else\n");
			sb.Append("        .TextFilePlatform = 936 \n");
			sb.Append("    end if \n");			
			sb.Append("    .TextFileStartRow = 1\n");
			sb.Append("    .TextFileParseType = 1\n");
			sb.Append("    .TextFileTextQualifier = 1\n");
			sb.Append("    .TextFileConsecutiveDelimiter = False\n");
			sb.Append("    .TextFileTabDelimiter = True\n");
			sb.Append("    .TextFileSemicolonDelimiter = False\n");
			sb.Append("    .TextFileCommaDelimiter = False\n");
			sb.Append("    .TextFileSpaceDelimiter = False\n");
			sb.Append("    .TextFileColumnDataTypes = Array("+dataTypes+")\n");
			sb.Append("    .Refresh\n");
			sb.Append("End With\n");
			// Because field names are imported, the counted rows include the header row.
			sb.Append(this.var_count+"="+this.var_name+".ResultRange.Rows.Count\n");
			return sb.ToString();
		}

		public string CreateTabelCellStyle(string tableCellStyle)
		{
			return this.var_name+".ResultRange.Style=\""+tableCellStyle+"\"\n";
		}

		public string CreateTabelHeadStyle(string tableHeadStyle)
		{
			// Row 1 of the result range is the imported header row.
			return this.var_name+".ResultRange.Rows(1).Style=\""+tableHeadStyle+"\"\n";
		}

		public string CreateTableFooterStyle(string tableFooterStyle)
		{
			return this.var_name+".ResultRange.Rows("+this.var_count+"+1).Style=\""+this.sheet.TableFooterStyle+"\"\n";
		}

		public string CreateColumns(ColumnItemCollection columns)
		{
			StringBuilder sb=new StringBuilder();
			sb.Append("\nWith Excel.ActiveSheet\n");
			int col=this.col;
			foreach(Column column in columns)
			{
				string tmpName=Util.GetColumnCharacterName(col);
				// The footer cell is the row just after the imported range. With row 3 and count
				// 11, rows 3 to 13 are filled and the footer goes to row 14 (11 + 3); the script
				// adds the row number at run time.
				string sigleCell="\n.Range(\""+tmpName+"\" & "+this.var_count+"+"+this.row+")";
				int dataBeginRow;
				if(this.sheet.CreateTableHeader)
				{
					dataBeginRow=this.row+1;
				}
				else
				{
					dataBeginRow=this.row;
				}
                // Data starts one row lower when the sheet has a header row, and mergeCell spans
                // from here to row count + row - 1, the last imported row.
                string mergeCells = tmpName + dataBeginRow;
				string mergeCell="\n.Range(\""+mergeCells+":"+tmpName+"\" & "+this.var_count+"+"+(this.row-1)+")";
				string footer=column.FooterText;
				if(!string.IsNullOrEmpty(footer) ||(column.SummaryFunction!=SummaryType.No))
				{
					// Footer text takes precedence, and a summary function is written only when
					// the footer text is empty.
					if(!string.IsNullOrEmpty(footer))
					{
						sb.Append(sigleCell+".Formula=\""+footer+"\"");
					}
					else if(column.SummaryFunction!=SummaryType.No)
					{
						// The enum member's name in upper case is used as the worksheet function
						// over the column's data range, whose end row the script again adds at run
						// time.
						string summaryName=column.SummaryFunction.ToString().ToUpper();
						sb.Append(sigleCell+".Formula=\"="+summaryName+"("+mergeCells+":"+tmpName+"\" & "+
							this.var_count+"+"+ (this.row - 1)+ " & \")\"");
					}
					sb.Append(sigleCell+".EntireColumn.AutoFit\n");
				}
				//设置数据连接中该列的格式和样式
				if(!string.IsNullOrEmpty(column.Format) || !string.IsNullOrEmpty(column.Style))
				{                    
					if(!string.IsNullOrEmpty(column.Format))
					{
						sb.Append(mergeCell+".NumberFormatLocal=\""+column.Format+"\"");
					}
					if(!string.IsNullOrEmpty(column.Style))
					{
						sb.Append(mergeCell+".Style=\""+column.Style+"\"");
					}
					sb.Append(mergeCell+".EntireColumn.AutoFit\n");
				}
				// Each column in the collection maps to the next worksheet column to the right of
				// the start column.
				col++;
			}
			sb.Append("\nEnd With\n");
			return sb.ToString();
		}

		private void PivotFields(ColumnItemCollection columns, StringBuilder pivotField)
		{
			foreach(Column column in columns)
			{
				PivotField(column, pivotField);
			}
		}

		private void PivotField(Column col, StringBuilder pivotField)
		{
			// A zero orientation or position writes nothing, leaving Excel's own setting in place.
			if(col.Orientation!=0)
			{
				pivotField.Append("    pvtTable.PivotFields(\""+col.HeaderText+"\").Orientation="+col.Orientation+"\n");
			}
			if(col.Position!=0)
			{
				pivotField.Append("    pvtTable.PivotFields(\""+col.HeaderText+"\").Position="+col.Position+"\n");
			}
			// The twelve False values switch off every subtotal kind for the field.
			if(!col.SubTotals)
				pivotField.Append("    pvtTable.PivotFields(\""+col.HeaderText+"\").Subtotals=Array(False, False, False, False, False, False, False, False, False, False, False, False)\n");
		}

		public string CreatePivotTable(ColumnItemCollection columns)
		{
			string firstCell=Util.GetCellCharacterName(this.Row, this.Col);
			// The last column index is start column + column count - 1; for example, start column
			// 2 with five sheet columns gives index 6.
			string lastColumn=Util.GetColumnCharacterName(this.Col+this.sheet.Columns.Count()-1);
			// The end row is appended in the script, so the range reads as first cell, then last
			// column, then count + row - 1.
			string dataRange=firstCell+":"+lastColumn;
			StringBuilder sb=new StringBuilder();
			sb.Append("\nWith Excel.ActiveSheet");
			// The source range ends at count + row - 1, the last imported row, with or without a
			// header row.
			if(this.sheet.CreateTableHeader)
			{
				sb.Append("\nSet pvtTable = \tExcel.ActiveWorkbook.PivotCaches.Create(1, \""+dataRange+"\" & "+this.VarCount+"+"+this.Row+"-1).CreatePivotTable(\"\")\n");
			}
			else
			{
				sb.Append("\nSet pvtTable = \tExcel.ActiveWorkbook.PivotCaches.Create(1, \""+dataRange+"\" & "+this.VarCount+"+"+this.Row+"-1).CreatePivotTable(\"\")\n");
			}
			sb.Append("pvtTable.SmallGrid = False\n");
			PivotFields(columns, sb);
			sb.Append("With pvtTable\n");
			// With more than one data field, the data pivot field is reoriented and placed at the
			// position given by the column field count.
			sb.Append(" If .DataFields.Count>1 then\n");
			sb.Append("    .DataPivotField.Orientation = 2\n");
			sb.Append("    .DataPivotField.Position = .ColumnFields.Count\n");
			sb.Append(" End If\n");
			sb.Append("End With\n");
			// A chart is added only for a pivot-table sheet with IsChart set.
			if(this.sheet.IsChart && this.sheet.TableType==TableType.PivotTable)
				sb.Append("Excel.ActiveWorkbook.Charts.add\n");
			sb.Append("End With\n");
			return sb.ToString();
		}
	}
}
