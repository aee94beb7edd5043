#!/bin/sh
# Builds the library, the example and the tests, then runs the tests under Mono inside Xvfb,
# with a fresh HOME (Mono's registry and Documents live there) and a fresh machine registry.
set -e
cd "$(dirname "$0")/.."
dotnet build example/Example.csproj
dotnet build tests/ResponseUI.Tests.csproj
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
HOME=$(mktemp -d)
export HOME MONO_REGISTRY_PATH="$HOME/machine-registry"
xvfb-run -a mono "$runner" tests/bin/Debug/net48/ResponseUI.Tests.dll -parallel none -noshadow -noappdomain "$@"
