#!/usr/bin/env bash
# Builds the three parts, the stand-ins in stubs/, the example and the tests.
#   bash build.sh           build everything
#   bash build.sh test      install what is missing, build, run the tests under Xvfb
#   bash build.sh example   build, then start the example on the current display
set -e
cd "$(dirname "$0")"
if [ "$1" = test ] && ! dpkg -s mono-complete xvfb xauth xdotool gcc libx11-dev >/dev/null 2>&1; then
	apt-get update
	DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete xvfb xauth xdotool gcc libx11-dev
fi
dotnet build tests/Tests.csproj
dotnet build example/Example.csproj
case "$1" in
test)
	xvfb-run -a mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" \
		tests/bin/Debug/net48/Tests.dll -noshadow ;;
example)
	mono example/bin/Debug/net48/Example.exe ;;
esac
