# Shared by test.sh and start.sh: installs what the program needs and starts its services.
export MONO_IOMAP=all
RUN_DIR="$PWD/.run"

install_packages() {
  local need=()
  command -v mono >/dev/null || need+=(mono-devel)
  if [ ${#need[@]} -gt 0 ]; then
    apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null || exit 1
  fi
}
