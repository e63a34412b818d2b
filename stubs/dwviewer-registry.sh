#!/bin/bash
# 代替品: DocuWorks Viewer Light のインストールの代わりに、Program.CheckDWViewer が見る
# レジストリキー HKLM\SOFTWARE\FujiXerox\DWSVLT の値 PATH を Mono のレジストリ（ファイル）に書く。
set -e
dir="$(cd "$(dirname "$0")" && pwd)"
code='Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\FujiXerox\DWSVLT").SetValue("PATH", @"'"$dir"'");'
echo "$code" | csharp >/dev/null
