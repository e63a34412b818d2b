' createcsv2xls.vbs - started by xlscsvConverter.exe (toXLS) through wscript.
' Arguments: "<source csv>" "<destination xls>" <sheet (from 1)> <rows> <columns>
' Opens the CSV (system code page, Shift_JIS), copies the values of the block from A1
' (rows x columns) of the sheet into a new book and saves it as xls. Exit code 0 on success.
Option Explicit

Const xlExcel8 = 56

Dim args, excel, book, outBook, sheet, rows, cols, code
Set args = WScript.Arguments
If args.Count < 5 Then WScript.Quit 1
rows = CLng(args(3))
cols = CLng(args(4))

On Error Resume Next
Set excel = CreateObject("Excel.Application")
If Err.Number <> 0 Then WScript.Quit 2
excel.Visible = False
excel.DisplayAlerts = False

code = 0
Set book = excel.Workbooks.Open(args(0), 0, True)
If Err.Number <> 0 Then
    code = 3
Else
    Set sheet = book.Worksheets(CInt(args(2)))
    If Err.Number <> 0 Then
        code = 4
    Else
        Set outBook = excel.Workbooks.Add
        outBook.Worksheets(1).Range("A1").Resize(rows, cols).Value = sheet.Range("A1").Resize(rows, cols).Value
        outBook.SaveAs args(1), xlExcel8
        If Err.Number <> 0 Then code = 5
        outBook.Close False
    End If
    book.Close False
End If
excel.Quit
Set excel = Nothing
WScript.Quit code
