#!/bin/sh
# Starts the stand-in for the vendor's activation server (a licence server that always refuses):
# the local MariaDB with stubs/activation_server.sql, reached under the name the code uses. Run as root.
service mariadb start
mysql < "$(dirname "$0")/activation_server.sql"
grep -q 'activation.vendor.example' /etc/hosts || echo '127.0.0.1 activation.vendor.example' >> /etc/hosts
