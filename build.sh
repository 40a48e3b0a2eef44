#!/usr/bin/env bash
# Installs what the build and the tests need, builds Pulse.sln and runs every test assembly in tests/
# under Mono. Prints one closing line "N passed, N failed"; exits non-zero when anything failed.
set -u
cd "$(dirname "$0")"
ROOT=$(pwd)

# --- install (Debian packages; NuGet comes with dotnet restore) ---
APT_PACKAGES="mono-devel mono-4.0-service libgdiplus xvfb xauth mosquitto mosquitto-clients libmono-sqlite4.0-cil"
missing=""
for p in $APT_PACKAGES; do dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"; done
if [ -n "$missing" ]; then
    echo "Installing:$missing"
    apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing >/dev/null || { echo "apt-get install failed"; exit 1; }
fi

# --- the MQTT broker the edge clients exchange streams through (127.0.0.1:1883) ---
if ! (exec 3<>/dev/tcp/127.0.0.1/1883) 2>/dev/null; then
    mosquitto -d -p 1883 >/dev/null 2>&1 || mosquitto -d >/dev/null 2>&1
    sleep 1
fi

# --- build ---
dotnet build Pulse.sln -nologo -v minimal || { echo "0 passed, 1 failed"; exit 1; }

# --- tests (each assembly gets at most 10 minutes, so a test process that does not exit cannot stall the run;
# its output goes to a file, not a pipe, so a process it leaves behind cannot hold the run either) ---
RUNNER="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
[ -f "$RUNNER" ] || { echo "xunit.console.exe not found at $RUNNER"; echo "0 passed, 1 failed"; exit 1; }
export MONO_IOMAP=all
passed=0; failed=0; status=0
for proj in tests/*/*.csproj; do
    name=$(basename "$proj" .csproj)
    dll="$(dirname "$proj")/bin/Debug/$name.dll"
    [ -f "$dll" ] || continue
    out=$(mktemp)
    if [ -n "${DISPLAY:-}" ] || ! command -v xvfb-run >/dev/null; then
        timeout -k 10 600 mono "$RUNNER" "$dll" -noappdomain -parallel none >"$out" 2>&1
    else
        xvfb-run -a timeout -k 10 600 mono "$RUNNER" "$dll" -noappdomain -parallel none >"$out" 2>&1
    fi
    [ $? -eq 0 ] || status=1
    cat "$out"
    line=$(grep -E "^ *$name +Total: " "$out" | tail -1)
    if [ -z "$line" ]; then failed=$((failed + 1)); status=1; echo "$name: no summary"; continue; fi
    total=$(echo "$line" | sed -E 's/.*Total: ([0-9]+).*/\1/')
    errors=$(echo "$line" | sed -E 's/.*Errors: ([0-9]+).*/\1/')
    fails=$(echo "$line" | sed -E 's/.*Failed: ([0-9]+).*/\1/')
    skipped=$(echo "$line" | sed -E 's/.*Skipped: ([0-9]+).*/\1/')
    passed=$((passed + total - fails - skipped))
    failed=$((failed + fails + errors))
    rm -f "$out"
done
[ "$failed" -eq 0 ] || status=1
echo "$passed passed, $failed failed"
exit $status
