#!/usr/bin/env bash
# Joins the routers' stand-in (router.py) to this machine, as root: a network namespace, a veth
# pair whose PC end carries the PC's address, and router.py inside the namespace.
# Usage: up.sh [SETTINGS.json]   (routers.json beside this script by default)
# Settings: QZ_NAMESPACE, QZ_PC_INTERFACE, QZ_PC_ADDRESS (a documentation range by default).
set -e
here=$(cd "$(dirname "$0")" && pwd)
settings=$(realpath "${1:-$here/routers.json}")
namespace=${QZ_NAMESPACE:-quaviza-routers}
pc_interface=${QZ_PC_INTERFACE:-qz-pc}
pc_address=${QZ_PC_ADDRESS:-198.51.100.1/24}
"$here/down.sh"
ip netns add "$namespace"
ip link add "$pc_interface" type veth peer name qz-routers netns "$namespace"
ip addr add "$pc_address" dev "$pc_interface"
ip link set "$pc_interface" up
ip netns exec "$namespace" ip link set lo up
ip netns exec "$namespace" ip link set qz-routers up promisc on
# a router that moves off its network's first address must not take the others with it
ip netns exec "$namespace" sysctl -qw net.ipv4.conf.qz-routers.promote_secondaries=1
ip netns exec "$namespace" python3 -u "$here/router.py" qz-routers "$settings" \
    > "/tmp/$namespace.log" 2>&1 &
echo $! > "/tmp/$namespace.pid"
for i in $(seq 50); do
    grep -q "routers ready" "/tmp/$namespace.log" 2>/dev/null && exit 0
    sleep 0.1
done
cat "/tmp/$namespace.log" >&2
exit 1
