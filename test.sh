#!/bin/bash
# すべてをビルドし、テストを Mono + Xvfb で走らせる (README の「ビルドとテスト」)
set -euo pipefail
cd "$(dirname "$0")"
dotnet build InsertLabel.sln -nologo -v q
export MONO_IOMAP=all PATH="$PWD/stubs:$PATH" XDG_CONFIG_HOME="$(mktemp -d)"
set +e
xvfb-run -a mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    bin/InsertLabel.Tests.dll -noshadow "$@" | tee /tmp/insertlabel-tests.log
rc=${PIPESTATUS[0]}
set -e
# xunit の集計を「N passed, N failed」の一行にする
awk '/Total: /{gsub(",","");for(i=1;i<=NF;i++){if($i=="Total:")t=$(i+1);if($i=="Failed:")f=$(i+1);if($i=="Errors:")e=$(i+1)}} END{if(t!="")print t-f-e " passed, " f+e " failed"}' /tmp/insertlabel-tests.log
exit $rc
